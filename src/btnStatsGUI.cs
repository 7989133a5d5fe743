/*
 * Opens the statistics screen and fills it from the current profile. startClick returns if a tween
 * is running. Otherwise it locks StateGUI, sets the stats state and places the menu and its back
 * button. It then fades the menu in after mainMenuRoot.TIME_ANIM and builds the rows: one column
 * for a vertical interface, two columns otherwise. setColumStats creates row prefabs on its first
 * call and reuses them by name later, then stretches the frame sprites to fit the row count.
 * Meanwhile btnCustomButtonGUI.startClickForStats hides the option buttons.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GlobalGUI;


public class btnStatsGUI : MonoBehaviour
{
	public GameObject btn_Option;
    public GameObject menu_Stats;
	public GameObject menu_Options;
	public GameObject btn_back;
	public UICamera cameraInt;
	public GameObject praf;

	/// <summary>
	/// Set after the first fill. Later calls look up rows by stat key instead of creating them, so
	/// getStatsList must return the same keys as it did the first time.
	/// </summary>
	private bool isInitedStats = false;
    private Dictionary<string, float> stats;


    public void startClick()
    {
        if (StateGUI.Instance.getStateTween()) { return; }
        GameObject.Find("Main Camera").GetComponent<MinigameScript>().PlaySoundClick();
        btn_back.SetActive(false);
        StateGUI.Instance.lockTween("btnStatsGUI");
        btn_Option.GetComponent<optionState>().setState(stateType.state_stats);
        GameObject btn_Back = menu_Stats.transform.FindChild("btn_back").gameObject;
        if (GlobalGUIData.Instance.verticalInterface)
        {
            // The menu is moved left by half the options collider's size (x when vertical, y
            // otherwise) and up by half the screen height times the camera's orthographic size.
            menu_Stats.transform.localPosition = new Vector3(-menu_Options.GetComponent<BoxCollider>().size.x / 2,
                                                              Screen.height / 2f * cameraInt.GetComponent<Camera>().orthographicSize,
                                                              0);
        }
        else
        {
            menu_Stats.transform.localPosition = new Vector3(-menu_Options.GetComponent<BoxCollider>().size.y / 2,
                                                              Screen.height / 2f * cameraInt.GetComponent<Camera>().orthographicSize,
                                                              0);
        }
        Vector3 optionBtnBackCoords = GameObject.Find("btn_Option").GetComponent<option>().getBtnBackCoords();
        // The menu's own offset is subtracted, and the result is rounded to whole units. For
        // example, a menu x of -400 and a back x of 100 give a local x of 500.
        btn_Back.transform.localPosition = new Vector3(Mathf.RoundToInt(-menu_Stats.transform.localPosition.x + optionBtnBackCoords.x),
                                                       Mathf.RoundToInt(-menu_Stats.transform.localPosition.y + optionBtnBackCoords.y),
                                                       0);
        menu_Stats.GetComponent<TweenAlpha>().from = 0;
        menu_Stats.GetComponent<TweenAlpha>().to = 1;
		menu_Stats.GetComponent<TweenAlpha>().delay = mainMenuRoot.TIME_ANIM;
        menu_Stats.GetComponent<TweenAlpha>().PlayForward();
		// The menu is shown 0.3 seconds after the fade's delay plus duration have passed.
		Invoke("visibling", menu_Stats.GetComponent<TweenAlpha>().duration + menu_Stats.GetComponent<TweenAlpha>().delay + 0.3f);


        stats = Profile.ProfileManager.Instance.currentProfile().getStatsList();
		if (GlobalGUIData.Instance.verticalInterface)
		{
			setColumStats(menu_Stats.transform.FindChild("singleList_cont").gameObject, stats, -11, 1.085f);
			menu_Stats.transform.FindChild("firstList_cont").gameObject.SetActive(false);
			menu_Stats.transform.FindChild("secondList_cont").gameObject.SetActive(false);
		}
		else
		{
			menu_Stats.transform.FindChild("singleList_cont").gameObject.SetActive(false);
			Dictionary<string, float> firstColumn  = new Dictionary<string, float>();
			Dictionary<string, float> secondColumn  = new Dictionary<string, float>();
			// Entries alternate between the two columns in enumeration order. With five stats, the
			// first column gets the 1st, 3rd and 5th, and the second column gets the 2nd and 4th.
			bool switchList = true;
			foreach(var element in stats)
			{
				if (switchList)
				{
					firstColumn.Add(element.Key, element.Value);
				}
				else
				{
					secondColumn.Add(element.Key, element.Value);
				}
				switchList = !switchList;
			}
			// An odd count leaves the second column one row short, so a "-" entry with value 0 is
			// added to even out the row counts; its row gets no text below.
			if (stats.Count%2 != 0)
			{
				secondColumn.Add("-", 0);
			}
			setColumStats(menu_Stats.transform.FindChild("firstList_cont").gameObject, firstColumn, -11, 1.085f);
			setColumStats(menu_Stats.transform.FindChild("secondList_cont").gameObject, secondColumn, -11, 1.085f);
		}
		isInitedStats = true;

        gameObject.GetComponent<btnCustomButtonGUI>().startClickForStats();
    }
    /// <summary>
    /// Places rows 150 units apart, going down from spr_ListTop and shifted by shiftX, with each
    /// divider line scaled by scaleX. At the end, i equals the number of rows placed and sets the
    /// size of the frame sprites.
    /// </summary>
    private void setColumStats(GameObject colum_Stats, Dictionary<string, float> listInt, float shiftX, float scaleX)
    {
    	int i = 0;
        foreach (var element in listInt)
        {
        	GameObject curStatsField = null;
        	if (!isInitedStats)
			{
	        	curStatsField = Instantiate(praf, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
	        	curStatsField.transform.parent = colum_Stats.gameObject.transform;
            	curStatsField.transform.FindChild("spr_line").localScale = new Vector3(scaleX, 1, 1);
            	curStatsField.transform.localPosition = new Vector3(colum_Stats.transform.FindChild("spr_ListTop").localPosition.x + shiftX, colum_Stats.transform.FindChild("spr_ListTop").localPosition.y - i * 150, 0);
            	curStatsField.SetActive(true);
            	curStatsField.name = element.Key;
			}
			else
			{
				curStatsField = colum_Stats.gameObject.transform.FindChild(element.Key).gameObject;
			}
			if (element.Key != "-")
			{
            	curStatsField.transform.FindChild("txt_name").gameObject.GetComponent<UILabel>().text = MinigameBase.GetText(element.Key);
	        	// IndexOf > 0 matches only when "HighestRank" appears after the first character.
	        	// For such a rank, 0 shows as "-" and any other value shows as "#" plus the value,
	        	// so 3 becomes "#3".
	        	if (element.Key.IndexOf("HighestRank") > 0)
            	{
        			curStatsField.transform.FindChild("txt_value").gameObject.GetComponent<UILabel>().text = element.Value == 0 ? "-" : "#" + element.Value.ToString();
            	}
            	else
            	{
                	curStatsField.transform.FindChild("txt_value").gameObject.GetComponent<UILabel>().text = element.Value.ToString();
            	}
            }
            i++;
            // The last row hides its divider line.
            if (i == listInt.Count)
            {
            	curStatsField.transform.FindChild("spr_line").gameObject.SetActive(false);
            	break;
            }
        }
		// The side sprites scale by 1.01 per row (4 rows give 4.04, no rows give 0). The bottom
		// pieces sit 150 units per row below the top, matching the row spacing.
		colum_Stats.transform.FindChild("spr_ListLeft").transform.localScale = new Vector3(1, Mathf.Max(0, 1.01f * i), 0);
		colum_Stats.transform.FindChild("spr_ListRight").transform.localScale = new Vector3(1, Mathf.Max(0, 1.01f * i), 0);
		colum_Stats.transform.FindChild("spr_ListBottom").localPosition = new Vector3(colum_Stats.transform.FindChild("spr_ListBottom").localPosition.x, colum_Stats.transform.FindChild("spr_ListTop").localPosition.y - i * 150, 0);
		colum_Stats.transform.FindChild("spr_ListBottomLeft").localPosition = new Vector3(colum_Stats.transform.FindChild("spr_ListBottomLeft").localPosition.x, colum_Stats.transform.FindChild("spr_ListTop").localPosition.y - i * 150, 0);
		colum_Stats.transform.FindChild("spr_ListBottomRight").localPosition = new Vector3(colum_Stats.transform.FindChild("spr_ListBottomRight").localPosition.x, colum_Stats.transform.FindChild("spr_ListTop").localPosition.y - i * 150, 0);
    }

    /// <summary>
    /// Completes the StateGUI tween.
    /// </summary>
    public void completeMenuTween()
    {
        StateGUI.Instance.completeTween();
    }


	void visibling()
    {
        menu_Stats.SetActive(true);
    }
}
