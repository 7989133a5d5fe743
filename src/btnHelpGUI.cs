/*
 * Opens the help screen. startClick returns early if a tween is running and ignoreState is false.
 * Otherwise it plays a click, fills the four help labels with localized text, hides the back
 * button, locks the StateGUI tween, sets the help state, plays the hide tween on the option
 * buttons and lowers the background sprite's depth. After 0.7 seconds, switchMenus replaces the
 * four tutorial instances loaded from Resources, hides the button container, hands the tutorials
 * to HelpMenuGUI to show them and resets each button's position.
 */
using UnityEngine;
using System.Collections.Generic;


public class btnHelpGUI : MonoBehaviour
{
	public GameObject cont_Buttons;
    public GameObject menu_Help;
    public GameObject spr_Back;
    public GameObject cont_threeMenus;
	public GameObject btn_Option;
	public UICamera cameraInt;
	public GameObject btn_back;
	public UILabel txt_UpHelpL;
	public UILabel txt_UpHelpR;
	public UILabel txt_DownHelpL;
	public UILabel txt_DownHelpR;

	/// <summary>
	/// Stays false until the first switchMenus call. After that, four tutorial instances exist and
	/// are destroyed before new ones are created.
	/// </summary>
	private bool isTutorialsInited = false;
	private List<GameObject> list;
	private GameObject tutorial1;
	private GameObject tutorial2;
	private GameObject tutorial3;
	private GameObject tutorial4;


	/// <summary>
	/// Passes false, so this entry point still obeys the busy check.
	/// </summary>
	public void startFromOptionMenuClick()
	{
		startClick(false);
	}


	public void startClick(bool ignoreState = false)
	{
		if (StateGUI.Instance.getStateTween() && !ignoreState){return;}
		GameObject.Find("Main Camera").GetComponent<MinigameScript>().PlaySoundClick();

		txt_UpHelpL.text = MinigameBase.GetText("helpTextUp1");
		txt_UpHelpR.text = MinigameBase.GetText("helpTextUp2");
		txt_DownHelpL.text = MinigameBase.GetText("helpTextDown1");
		txt_DownHelpR.text = MinigameBase.GetText("helpTextDown2");

		btn_back.SetActive(false);
		StateGUI.Instance.lockTween("btnHelpGUI");
		Invoke("switchMenus", 0.7f);
		btn_Option.GetComponent<optionState>().setState(stateType.state_help);
		for(int i=0; i < cont_Buttons.transform.childCount; i ++)
		{
			GameObject curButtonObj = cont_Buttons.transform.GetChild(i).gameObject;
			tweenButtonGUI curButton = curButtonObj.GetComponent<tweenButtonGUI>();
			if (curButton != null)
			{
				curButton.playTween(true);
			}
		}
		// btnBackToOptionsFromHelpGUI sets this depth to 20 on the way back.
		spr_Back.GetComponent<UIWidget>().depth = 3;
	}
	

	private void switchMenus()
	{
		if (isTutorialsInited)
		{
			Destroy(tutorial1);
			Destroy(tutorial2);
			Destroy(tutorial3);
			Destroy(tutorial4);
        }
		isTutorialsInited = true;

        list = new List<GameObject>();
        GameObject tutorial1pref = Resources.Load("tutorial1") as GameObject;
        GameObject tutorial2pref = Resources.Load("tutorial2") as GameObject;
        GameObject tutorial3pref = Resources.Load("tutorial3") as GameObject;
        GameObject tutorial4pref = Resources.Load("tutorial4") as GameObject;
        tutorial1 = Instantiate(tutorial1pref);
        tutorial2 = Instantiate(tutorial2pref);
        tutorial3 = Instantiate(tutorial3pref);
        tutorial4 = Instantiate(tutorial4pref);
        list.Add(tutorial1);
        list.Add(tutorial2);
        list.Add(tutorial3);
        list.Add(tutorial4);

        cont_Buttons.SetActive(false);
		HelpMenuGUI helpTutor = menu_Help.gameObject.GetComponent<HelpMenuGUI>();
        if (helpTutor != null)
        {
            // The list is rebuilt on every call and passed by ref to HelpMenuGUI.
            helpTutor.setTutorials(ref list);
            helpTutor.startShowSlide();
			helpTutor.setPanel();
        }
        
		for(int i=0; i < cont_Buttons.transform.childCount; i ++)
		{
			GameObject curButtonObj = cont_Buttons.transform.GetChild(i).gameObject;
			tweenButtonGUI curButton = curButtonObj.GetComponent<tweenButtonGUI>();
			if (curButton != null)
			{
				curButton.backToStartPossition();
			}
		}
	}
}
