/*
 * A draggable on/off switch driven by the first touch. A drag only starts while the pointer hovers
 * the switch. While it lasts, the knob follows the finger within local x 769 to 868, and on
 * release it snaps to one end. isToggle true goes with x 769 and false with x 868.
 */
using UnityEngine;

public class toggle_modGUI : MonoBehaviour {
	bool nowMoving;
	public bool isToggle;
	public float centerX;
	public UICamera cameraInt;
	bool isHhover;
	float lastTouchedX;

	private void slideToOn(){
		transform.localPosition = new Vector3(868,89,0);
	}

	private void slideToOff(){
		transform.localPosition = new Vector3(769,89,0);
	}

	private void UpdateValue(float positX){
		// Turns the screen x into UI units measured from the screen centre. With a width of 1000,
		// size 1 and a touch at 700, the value is 200; if centerX is 150, the knob snaps to 868.
		if( positX * cameraInt.GetComponent<Camera>().orthographicSize - Screen.width / 2 * cameraInt.GetComponent<Camera>().orthographicSize > centerX )
		{
			slideToOn();
			isToggle = false;
		}
		else 
		{
			slideToOff();    
			isToggle = true;
		}
		nowMoving = false;
	}

	public void setToggleClick(){
		isHhover = false;
		nowMoving = false;
		setToggle(!isToggle	);
    }

	public void setToggle(bool isDown){
		if(isDown){
			slideToOff();
		}  
		else 
		{
			slideToOn();    
		}
		isToggle = isDown;
    }

    public void hoverOut(){
	    isHhover = false;
		if(nowMoving)
		{ 
			UpdateValue(lastTouchedX);
		}
	}

    public void hoverOver(){
	    isHhover = true;
		
    }
    
	void Update () {
		// Only the first touch is read, and mouse input is ignored.
		if(Input.touchCount > 0 ){
  			switch(Input.touches[0].phase) {
				case TouchPhase.Began:
					if(isHhover)
					{
						nowMoving = true;
						lastTouchedX = Input.touches[0].position.x;
					}
						break;
				case TouchPhase.Moved:
					if(nowMoving ){
					        
						// Cancels out the two parent offsets so that the finger's scaled distance
						// from the screen centre becomes a local x for this knob.
						float locX = -transform.parent.parent.localPosition.x - transform.parent.localPosition.x + (Input.touches[0].position.x - Screen.width/2 ) * cameraInt.GetComponent<Camera>().orthographicSize  ;
						// Clamped so the knob never leaves the track between its off and on
						// positions.
						transform.localPosition = new Vector3  ( Mathf.Max(769,Mathf.Min(868,locX)),transform.localPosition.y, transform.localPosition.z);
						lastTouchedX = Input.touches[0].position.x;
					}
					break;
				case TouchPhase.Canceled:
				case TouchPhase.Ended:
					// Both release and cancel settle the switch, using the last x recorded during
					// the drag.
					if(nowMoving ){
						UpdateValue(lastTouchedX); 
						isHhover = false;
					}
					break;
			    }
		}
	}
}
