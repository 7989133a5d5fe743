/*
 * Plays the hide tween on each tweenButtonGUI child of cont_Buttons. After a fixed delay it
 * deactivates the container and resets each button with backToStartPossition, so the next show
 * tween starts from the button's starting position. startClick waits 1.3 seconds and also
 * activates menu_Visibling. startClickForStats waits 0.55 seconds and activates no menu.
 */
using UnityEngine;


public class btnCustomButtonGUI : MonoBehaviour
{
	public GameObject cont_Buttons;
	public GameObject menu_Visibling;


	public void startClick()
	{
		Invoke("switchMenus", 1.3f);
		for(int i=0; i < cont_Buttons.transform.childCount; i ++)
		{
			GameObject curButtonObj = cont_Buttons.transform.GetChild(i).gameObject;
			tweenButtonGUI curButton = curButtonObj.GetComponent<tweenButtonGUI>();
			if (curButton != null)
			{
				curButton.playTween(true);
			}
		}
	}


	public void startClickForStats()
	{
		// btnStatsGUI calls this method, and its own visibling shows the stats menu, so this path
		// activates no menu.
		Invoke("switchMenusForStats", 0.55f);
		for(int i=0; i < cont_Buttons.transform.childCount; i ++)
		{
			GameObject curButtonObj = cont_Buttons.transform.GetChild(i).gameObject;
			tweenButtonGUI curButton = curButtonObj.GetComponent<tweenButtonGUI>();
			if (curButton != null)
			{
				curButton.playTween(true);
			}
		}
	}


	private void switchMenusForStats()
	{
		cont_Buttons.SetActive(false);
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

	
	private void switchMenus()
	{
		cont_Buttons.SetActive(false);
		menu_Visibling.SetActive(true);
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
