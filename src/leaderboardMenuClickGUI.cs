/*
 * Opens the leaderboard menu, on mobile platforms only, by sliding a back button down and moving
 * cont_ThreeMenus one screen width to the left. Off mobile, a btn_Leaderboard object turns off its
 * own collider, so it cannot be clicked. Both entry points end in startClickInt, and the in-game
 * path adds a 0.2 s delay and skips the options button tween.
 */
using UnityEngine;

public class leaderboardMenuClickGUI : MonoBehaviour {
	public GameObject LeaderboardMenu;
	public GameObject cont_ThreeMenus;
	public GameObject btn_back;
	
	public GameObject btn_Option;
	public UICamera cameraInt;
	
	bool isInited = false;
	
	void Start(){
		if(gameObject.name == "btn_Leaderboard" && !Application.isMobilePlatform){
			gameObject.GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	/// <summary>
	/// Invoked by method name, so the string must match the method below.
	/// </summary>
	public void startClickFromInGameOption(){
		Invoke("startClickFromInGameOptionInt", 0.2f);
	}	
	
	void startClickFromInGameOptionInt(){
		if(Application.isMobilePlatform){
			startClickInt(false);
		}
	}
	
	public void startClick(){
		if(Application.isMobilePlatform){
			startClickInt(true);
		}
	}
	
	void PlaySoundShowOptionInt(){
		GameObject.Find("Main Camera").GetComponent<MinigameScript>().PlaySoundShowOption();
	}
	
	/// <summary>
	/// Ignored while option buttons are disabled or a GUI tween is locked. This method takes the
	/// lock, and its release is not done here.
	/// </summary>
	public void startClickInt(bool tweenOptionBtn){
		if(!option.isEnabledButton){
			return;
		}
		if(StateGUI.Instance.getStateTween()){
			return;
		}
		GameObject.Find("Main Camera").GetComponent<MinigameScript>().PlaySoundClick();
		Invoke("PlaySoundShowOptionInt", 0.3f);
		
		StateGUI.Instance.lockTween("leaderboardMenuClickGUI");
		
		
		TweenPosition tp = btn_back.GetComponent<TweenPosition>();
		
		BoxCollider col = btn_back.GetComponent<BoxCollider>();
		// Sets the back button inside the top-left corner. The tween below then drops it one
		// collider height from above into that spot.
		btn_back.transform.localPosition = new Vector3(-Screen.width*.5f*cameraInt.GetComponent<Camera>().orthographicSize+col.size.x/2,							
			Screen.height/2*cameraInt.GetComponent<Camera>().orthographicSize-col.size.y/2,							
			0);
		tp.from.Set(btn_back.transform.localPosition.x,
					btn_back.transform.localPosition.y+col.size.y, 0);
		tp.to.Set(btn_back.transform.localPosition.x, 
				  btn_back.transform.localPosition.y, 0);

		tp.ResetToBeginning();
		tp.PlayForward();
		
		btn_back.SetActive(true);
		
		showMenu(tweenOptionBtn);
		
		
		// On the first call, the container tween is rewound before its ends are rewritten.
		if(!isInited){
			cont_ThreeMenus.GetComponent<TweenPosition>().ResetToBeginning();		
		}
				
		cont_ThreeMenus.transform.localPosition = new Vector3(0, 
			0, 
			0);
				
		cont_ThreeMenus.GetComponent<TweenPosition>().to = new Vector3(cont_ThreeMenus.transform.localPosition.x-Screen.width*cameraInt.GetComponent<Camera>().orthographicSize,
			cont_ThreeMenus.transform.localPosition.y,
			0);
		
		cont_ThreeMenus.GetComponent<TweenPosition>().from = new Vector3(cont_ThreeMenus.transform.localPosition.x,
			cont_ThreeMenus.transform.localPosition.y,
			0);		
				
		// Counts as set up only when the two ends differ, which happens when
		// Screen.width*orthographicSize is nonzero. Otherwise it rewinds again and marks itself
		// set up anyway.
		isInited = !(cont_ThreeMenus.GetComponent<TweenPosition>().from.x == cont_ThreeMenus.GetComponent<TweenPosition>().to.x);
		if(!isInited){
			cont_ThreeMenus.GetComponent<TweenPosition>().ResetToBeginning();		
			isInited = true;
		}
		
		// The 0.1 s delay lets showMenu run before the container starts moving.
		Invoke("startTween", 0.1f);
		
		GameObject.Find("UI Root").GetComponent<mainMenuRoot>().isMainMenuActiveNow = false;
	}
	
	void showMenu(bool tweenOptionBtn = true){
		LeaderboardMenu.GetComponent<leaderboardMenuGUI>().showMenu(tweenOptionBtn);
	}
	
	void startTween(){
		cont_ThreeMenus.GetComponent<TweenPosition>().PlayForward();   
	}
}
