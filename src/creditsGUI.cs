/*
 * Opens the credits panel from the options menu. startClick is ignored while the shared StateGUI
 * tween lock is held. Otherwise it takes the lock, marks the options state as credits and sizes
 * the panel through prepareMenu on the Panel child. It then shows the panel after one second and
 * releases the lock after 1.4 seconds. prepareMenu scales the background, the scrolling label and
 * the touch collider to the screen, and starts the label's scroll.
 */
using UnityEngine;

public class creditsGUI : MonoBehaviour {
    public UILabel label;
    public UICamera cameraInt;    
    public GameObject menu_Credits;
	public GameObject btn_Option;
	  //for disable touch in Options menu while btn_Credits is not complete
	public GameObject btn_back;

    public void startClick() {
		// Another menu tween is running, so this click is dropped.
		if( StateGUI.Instance.getStateTween() )
		{
			return;
		}
		// The back button is hidden for the duration of this transition.
		btn_back.SetActive(false);
		GameObject.Find("Main Camera").GetComponent<MinigameScript>().PlaySoundClick();
		StateGUI.Instance.lockTween("creditsGUI");
		btn_Option.GetComponent<optionState>().setState(stateType.state_credits);
        menu_Credits.transform.FindChild("Panel").GetComponent<creditsGUI>().prepareMenu(menu_Credits.transform.localPosition.x - menu_Credits.transform.parent.localPosition.x);
        // Both are called by name, so renaming showMenu or completeMenuTween silently breaks these
        // timers.
        Invoke("showMenu", 1f);
		Invoke("completeMenuTween",1.4f);
		gameObject.GetComponent<btnCustomButtonGUI> ().startClick ();		
    }
	public void completeMenuTween()
	{
		StateGUI.Instance.completeTween();
	}
	public void showMenu()
	{
		menu_Credits.SetActive(true);
	}
    public void prepareMenu(float  shiftX)
    {
        UIWidget bg = this.transform.parent.GetComponent<UIWidget>();
        // The size is 80% of the screen scaled by orthographicSize. At 1000 by 600 with size 1,
        // the background becomes 800 by 480.
        bg.SetDimensions(Mathf.RoundToInt(Screen.width * 0.8f * cameraInt.GetComponent<Camera>().orthographicSize),Mathf.RoundToInt(Screen.height * 0.8f * cameraInt.GetComponent<Camera>().orthographicSize));
        // The label keeps the same width but gets twice the height.
        label.GetComponent<UIWidget>().SetDimensions(Mathf.RoundToInt(Screen.width * 0.8f * cameraInt.GetComponent<Camera>().orthographicSize),2 * Mathf.RoundToInt(Screen.height * 0.8f * cameraInt.GetComponent<Camera>().orthographicSize));
        label.GetComponent<TweenPosition>().ResetToBeginning();
        // The label scrolls from half a screen below centre to half a screen above it, plus its
        // own height and 125 more units, so it finishes fully above the top edge.
        label.GetComponent<TweenPosition>().from.y  = -Screen.height/2 * cameraInt.GetComponent<Camera>().orthographicSize;
        label.GetComponent<TweenPosition>().to.y    = Screen.height/2 * cameraInt.GetComponent<Camera>().orthographicSize + label.height + 125;
        label.GetComponent<TweenPosition>().PlayForward();
		UnityEngine.GameObject credits_back = this.transform.parent.FindChild("btn_back").gameObject;
		// The credits back button is placed at the same coordinates the option component reports
		// for its own back button.
		UnityEngine.Vector3 btnBackCoords = UnityEngine.GameObject.Find("btn_Option").GetComponent<option>().getBtnBackCoords();
 		credits_back.transform.localPosition = new UnityEngine.Vector3(btnBackCoords.x, btnBackCoords.y , btnBackCoords.z);
        // The collider covers the whole scaled screen, so taps anywhere on the panel land on this
        // object.
        GetComponent<BoxCollider>().size = new Vector3(Screen.width * cameraInt.GetComponent<Camera>().orthographicSize, Screen.height * cameraInt.GetComponent<Camera>().orthographicSize, 0);
    }
}
