/*
 * Restores the options button panel and shows only the buttons allowed in the current context.
 * Start reads two JSON assets, each holding an "arrs" array of button names, into one list for
 * in-game use and one for the menu. startClickint plays a click and locks the StateGUI tween. It
 * then activates and tweens in the matching children of cont_Buttons, hides the help menu and, 0.4
 * seconds later, unlockTween completes the tween.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;


public class btnBackToOptionsGUI : MonoBehaviour
{
	public GameObject cont_Buttons;
	public GameObject menu_Help;
	public GameObject btn_Option;

	public TextAsset IngameMenuJSON;
	public TextAsset optionsMenuJSON;
	private List<string> listOpsBtnsNames = null;
	private List<string> listInGameOpsBtnsNames = null;

	

	void Start()
	{
		JsonData data = JsonMapper.ToObject(IngameMenuJSON.text);
		listInGameOpsBtnsNames = new List<string>();
		for(int i = 0; i < data["arrs"].Count; i++)
		{
			listInGameOpsBtnsNames.Add(data["arrs"][i].ToString());
		}

		data = JsonMapper.ToObject(optionsMenuJSON.text);
		listOpsBtnsNames = new List<string>();
		for(int i = 0; i < data["arrs"].Count; i++)
		{
			listOpsBtnsNames.Add(data["arrs"][i].ToString());
		}
	}


	public void startClick()
	{
		startClickint(false);
		btn_Option.GetComponent<optionState>().setState(stateType.state_option);
	}


	/// <summary>
	/// When internalCall is true the busy guard is skipped. The back-from-help and back-from-stats
	/// handlers pass true because they have already taken the tween lock themselves.
	/// </summary>
	public void startClickint(bool internalCall)
	{
		if(!internalCall && StateGUI.Instance.getStateTween() && btn_Option.GetComponent<optionState>().isOptionMenu()){return;}
		GameObject.Find("Main Camera").GetComponent<MinigameScript>().PlaySoundClick();
		StateGUI.Instance.lockTween("btnBackToOptionsGUI");
		tweeningButtons();
		menu_Help.SetActive(false);
		cont_Buttons.SetActive(true);
		Invoke("unlockTween", 0.4f);
	}


	void unlockTween()
	{
		if (ingameOption.getIsIngame())
		{
			for(int i=0; i < cont_Buttons.transform.childCount; i ++)
			{
				if (!cont_Buttons.transform.GetChild(i).gameObject.activeSelf)
				{
					// While in game, each inactive button is moved to local y 900 and keeps its x
					// and z.
					cont_Buttons.transform.GetChild(i).localPosition = new Vector3(cont_Buttons.transform.GetChild(i).localPosition.x, 900, cont_Buttons.transform.GetChild(i).localPosition.z);
				}
			}
		}
		StateGUI.Instance.completeTween();
	}


	/// <summary>
	/// A child matches when its name is "btn_" plus a listed name, for example "btn_credits" for
	/// "credits". On mobile, fullscreen is always dropped and credits is dropped in game; on other
	/// platforms, login and leaderboard are dropped. A child whose name is not listed returns
	/// false.
	/// </summary>
	private bool needActivate(GameObject btnObj)
	{
		bool result = false;
		List<string> curTypeBtns = ingameOption.getIsIngame() ? listInGameOpsBtnsNames : listOpsBtnsNames;
		for (int i = 0; i < curTypeBtns.Count; i ++)
		{
			if (btnObj.name == "btn_" + curTypeBtns[i])
			{
				result = true;
				if (Application.isMobilePlatform)
				{
					if (curTypeBtns[i] == "fullscreen")
					{
						result = false;
					}
					if (curTypeBtns[i] == "credits" && ingameOption.getIsIngame())
					{
						result = false;
					}
				}
				else
				if (curTypeBtns[i] == "login" || curTypeBtns[i] == "leaderboard")
				{
					result = false;
				}
			}
		}
		return result;
	}


	private void tweeningButtons()
	{
		for(int i=0; i < cont_Buttons.transform.childCount; i ++)
		{
			if (needActivate(cont_Buttons.transform.GetChild(i).gameObject))
			{
				cont_Buttons.transform.GetChild(i).gameObject.SetActive(true);
				tweenButtonGUI curButton = cont_Buttons.transform.GetChild(i).GetComponent<tweenButtonGUI>();
				if (curButton != null)
				{
					curButton.playTween(false);
				}
			}
			else
			{
				cont_Buttons.transform.GetChild(i).gameObject.SetActive(false);
			}
		}
	}
}
