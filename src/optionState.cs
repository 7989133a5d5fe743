/*
 * Tracks which options sub-screen is open, starting at state_option in Start. resetState triggers
 * the matching back button's startClick to close credits, help or stats, and always returns the
 * state to state_option.
 */
using UnityEngine;

public class optionState : MonoBehaviour {

    public GameObject btn_Credits_Back;
    public GameObject btn_Stats_Back;
    public GameObject btn_Help_Back;

    private stateType state;
    void Start () {
        state = stateType.state_option;
    }

    public void setState(stateType newState){
		state = newState;
	}
	public stateType getsState(){
		return state;
    }
	
    public bool isOptionMenu(){
		return (state == stateType.state_option)?true:false;
    }

    /// <summary>
    /// The component's own startClick runs first, and only then is the state forced back.
    /// state_option does nothing here.
    /// </summary>
    public void resetState(){
		switch(state){
		case stateType.state_credits:
			btn_Credits_Back.transform.GetComponent<btnBackToOptionsGUI>().startClick();
			break;
		case stateType.state_help:
			btn_Help_Back.transform.GetComponent<btnBackToOptionsFromHelpGUI>().startClick();
			break;
		case stateType.state_option:
			break;
		case stateType.state_stats:
			btn_Stats_Back.transform.GetComponent<btnBackToOptionsFromStatsGUI>().startClick();
			break;
		}
		state = stateType.state_option;
    }
}
