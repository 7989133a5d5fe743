/*
 * Fades the stats menu out by playing its alpha tween in reverse, then deactivates the menu and
 * calls btnBackToOptionsGUI.startClickint(true) to bring the option buttons back.
 */
using UnityEngine;


public class btnBackToOptionsFromStatsGUI : MonoBehaviour
{
    public GameObject menu_Stats;
	public GameObject btn_Option;

	public void startClick()
	{
		if(StateGUI.Instance.getStateTween() && btn_Option.GetComponent<optionState>().isOptionMenu()){return;}
		StateGUI.Instance.lockTween("btnBackToOptionsFromStatsGUI");
		btn_Option.GetComponent<optionState>().setState(stateType.state_option);
		// The delay is set to zero first, so the reverse fade starts at once and the Invoke below
		// waits only for the duration.
		menu_Stats.GetComponent<TweenAlpha>().delay = 0;
		menu_Stats.GetComponent<TweenAlpha>().PlayReverse();
		Invoke("invisibling", menu_Stats.GetComponent<TweenAlpha>().duration + menu_Stats.GetComponent<TweenAlpha>().delay);
	}


	void invisibling()
	{
		menu_Stats.SetActive(false);
		StateGUI.Instance.lockTween("btnBackToOptionsFromStatsGUI invisibling");
		gameObject.GetComponent<btnBackToOptionsGUI>().startClickint(true);
	}
}
