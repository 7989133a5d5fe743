/*
 * Closes the help screen and returns to the option buttons in two stages. startClick checks
 * whether another tween is running and locks the shared StateGUI tween state. It then sets the
 * option state, raises the back sprite's depth, starts the help menu's hide slide and hides the
 * labels and texts inside the cloned tutorial objects. Once the help menu's TweenAlpha delay plus
 * duration has passed, invisibling restores the labels, deactivates the help menu and calls
 * btnBackToOptionsGUI.startClickint(true), which brings the buttons back and later completes the
 * tween.
 */
using UnityEngine;


public class btnBackToOptionsFromHelpGUI : MonoBehaviour
{
    public GameObject menu_Help;
	public GameObject spr_Back;
	public GameObject btn_Option;
	public UILabel label1;
	public UILabel label2;
	public UILabel label3;
	public UILabel label4;

	public void startClick()
	{
		// The click is ignored only when a tween is running and isOptionMenu() also returns true;
		// if either one is false, the click goes through.
		if(StateGUI.Instance.getStateTween() && btn_Option.GetComponent<optionState>().isOptionMenu()){return;}
		StateGUI.Instance.lockTween("btnBackToOptionsFromHelpGUI");
		btn_Option.GetComponent<optionState>().setState(stateType.state_option);
		spr_Back.GetComponent<UIWidget>().depth = 20;
		menu_Help.GetComponent<HelpMenuGUI>().startHideSlide();

		label1.gameObject.SetActive(false);
		label2.gameObject.SetActive(false);
		label3.gameObject.SetActive(false);
		label4.gameObject.SetActive(false);

		// The tutorials are found by their instance names when the click happens, so they must
		// already exist; btnHelpGUI creates them with Instantiate, which adds "(Clone)" to each
		// name.
		GameObject.Find("tutorial1(Clone)").transform.FindChild("container").FindChild("description_txt").gameObject.SetActive(false);
		GameObject.Find("tutorial2(Clone)").transform.FindChild("container").FindChild("description_txt").gameObject.SetActive(false);
		GameObject.Find("tutorial3(Clone)").transform.FindChild("container").FindChild("description_txt").gameObject.SetActive(false);
		GameObject.Find("tutorial4(Clone)").transform.FindChild("container").FindChild("description_txt").gameObject.SetActive(false);
		GameObject.Find("tutorial4(Clone)").transform.FindChild("container").FindChild("twopairs_task").gameObject.SetActive(false);
		GameObject.Find("tutorial4(Clone)").transform.FindChild("container").FindChild("flush_task").gameObject.SetActive(false);
		GameObject.Find("tutorial4(Clone)").transform.FindChild("container").FindChild("straight_task").gameObject.SetActive(false);
		GameObject.Find("tutorial4(Clone)").transform.FindChild("container").FindChild("threeofkind_task").gameObject.SetActive(false);
		GameObject.Find("tutorial4(Clone)").transform.FindChild("container").FindChild("fullhouse_task").gameObject.SetActive(false);
		GameObject.Find("tutorial4(Clone)").transform.FindChild("container").FindChild("straightflush_task").gameObject.SetActive(false);
		GameObject.Find("tutorial4(Clone)").transform.FindChild("container").FindChild("royalstraight_task").gameObject.SetActive(false);
		GameObject.Find("tutorial4(Clone)").transform.FindChild("container").FindChild("royalflush_task").gameObject.SetActive(false);
		GameObject.Find("tutorial4(Clone)").transform.FindChild("container").FindChild("fourofkinds_task").gameObject.SetActive(false);

		// The wait equals the help menu's alpha tween delay plus duration. For example, a duration
		// of 0.5 and a delay of 0.2 give 0.7 seconds, so the cleanup runs after the fade.
		Invoke("invisibling", menu_Help.GetComponent<TweenAlpha>().duration + menu_Help.GetComponent<TweenAlpha>().delay);
	}


	/// <summary>
	/// The labels hidden in startClick are shown again only here, after the fade. Passing true
	/// skips the busy guard in startClickint, because the tween lock taken in startClick is still
	/// held.
	/// </summary>
	void invisibling()
	{
		label1.gameObject.SetActive(true);
		label2.gameObject.SetActive(true);
		label3.gameObject.SetActive(true);
		label4.gameObject.SetActive(true);
		menu_Help.SetActive(false);
		gameObject.GetComponent<btnBackToOptionsGUI>().startClickint(true);
	}
}
