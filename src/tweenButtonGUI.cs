/*
 * Slides a button horizontally with its TweenPosition, between its current place and a point just
 * past the left or right screen edge. playTween saves the current position, works out the
 * off-screen x and swaps the ends when forward is false, so the button slides in instead of out.
 * setTweenParams must be called first to choose the side and the delay. backToStartPossition puts
 * the button back at the saved x.
 */
using UnityEngine;

public class tweenButtonGUI : MonoBehaviour {

	public GameObject cont_Buttons;
	public GameObject cameraInt;
	float _delay;
	bool _tweenInLeft;
	Vector2 basePos;
	void Start () {
		basePos = new Vector2();
	}

	public void playTween(bool forward){
		basePos.x = gameObject.transform.localPosition.x;
		basePos.y = gameObject.transform.localPosition.y;
		TweenPosition tween = gameObject.GetComponent<TweenPosition>();
		tween.from.y =  gameObject.transform.localPosition.y ;
		tween.from.x =  gameObject.transform.localPosition.x ;
		tween.to.y   =  gameObject.transform.localPosition.y ;
		if(_tweenInLeft){
			// The target is past the left screen edge by one collider width, measured from the
			// container's centre. With a container width of 400, a screen width of 1000, size 1
			// and a collider 100 wide, the target x is -400.
			tween.to.x   = cont_Buttons.GetComponent<UIWidget>().width / 2 - Screen.width /2 * cameraInt.GetComponent<Camera>().orthographicSize - gameObject.GetComponent<BoxCollider>().size.x * 1 ;
		}else{
			tween.to.x   = cont_Buttons.GetComponent<UIWidget>().width / 2 + Screen.width /2 * cameraInt.GetComponent<Camera>().orthographicSize + gameObject.GetComponent<BoxCollider>().size.x * 1 ;
		}
		if(!forward){
			float temp = tween.to.x;
			tween.to.x = tween.from.x;
			tween.from.x = temp;
		}
		gameObject.transform.localPosition = new Vector3(tween.from.x,tween.from.y,0);
		tween.delay = _delay;
		// Disabling the tween and resetting it before PlayForward restarts it from the new from
		// value, even if it was already playing.
		tween.enabled = false;
		tween.ResetToBeginning();
		tween.PlayForward ();
	}

	public void  setTweenParams(float delay,bool tweenInLeft){
		_delay = delay;
		_tweenInLeft = tweenInLeft;
	}

	public void backToStartPossition()
	{
		TweenPosition tween    = gameObject.GetComponent<TweenPosition>();
		// The tween is reset but not played, and its x is taken from basePos, which the last
		// playTween recorded before it moved the button.
		tween.delay = 10;

		tween.enabled = false;

		gameObject.transform.localPosition = new Vector3(basePos.x,gameObject.transform.localPosition.y,0);

		tween.ResetToBeginning();

	}
}
