/*
 * Runs the in-game options layer of a minigame: it builds the options button layout from a JSON
 * list, slides the options menu and the score panels on and off screen, and moves the game between
 * play, options and the main menu. Start (or StartGame) runs the ToMinigame coroutine, which marks
 * the game as in progress in the static isIngame flag. showIngameOption and hideIngameOption then
 * toggle the menu, and QuitGame leaves the minigame. Each show and hide locks StateGUI's tween
 * state, and the tween on the options button unlocks it through onCompleteFunc, so a click made
 * while a move is still running is ignored.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using LitJson;

public class ingameOption : MonoBehaviour
{
	/// <summary>
	/// Its text must be a JSON object whose "arrs" array lists option names. Each name picks the
	/// child "btn_" + name of cont_buttonsFromEditor.
	/// </summary>
	public TextAsset optionIngameJSONfile;
	
	/// <summary>
	/// Holds one child per known option. prepareIngameTweensOption turns every child off, then
	/// turns on and places only the listed ones.
	/// </summary>
	public GameObject cont_buttonsFromEditor;
	public GameObject cont_Menus;
	public GameObject optionsMenu;
	public GameObject btn_options;
	public GameObject panelLeft;
	public GameObject panelRight;
	public UICamera cameraInt;
	public GameObject btn_back;
	public GameObject spr_globalBg;
	public GameObject spr_back;
	
	public Vector3 multiplierStartPos;
	public int multiplierDx;
	 
	/// <summary>
	/// Filled only by the vertical layout. cont_buttonsHorizotn is filled only by the horizontal
	/// one, and QuitGame turns off whichever of the two is non-null.
	/// </summary>
	List<GameObject> cont_buttons;
	List<GameObject> cont_buttonsHorizotn;
	List<string> listOps;
	/// <summary>
	/// These four are looked up only in StartGame. Until then they stay null and SetPoints,
	/// SetBestPoints and SetMultiplier do nothing.
	/// </summary>
	UILabel txt_Multiplier;
	UILabel txt_Points;
	UILabel txt_PointsBest;
	UISprite star;
	/// <summary>
	/// Static, so every instance shares it. Show and hide both return at once while it is false.
	/// </summary>
	private static bool isIngame = false;
	static 	Dictionary<String, int> td;
	

	/// <summary>
	/// StartGame is not called here, so the labels are not cached and the score calls inside
	/// ToMinigame have no effect.
	/// </summary>
	void Start(){		
		StartCoroutine(ToMinigame());
	}
	
	public void StartGame()
	{	
		txt_Points = panelLeft.transform.FindChild("txt_Points").GetComponent<UILabel>();
		txt_Multiplier = panelLeft.transform.FindChild("txt_Multiplier").GetComponent<UILabel>();
		txt_PointsBest = panelRight.transform.FindChild("txt_PointsBest").GetComponent<UILabel>();
		star = panelRight.transform.FindChild("spr_star").GetComponent<UISprite>();
		
		StartCoroutine(ToMinigame());
	}	
	
	public static void setNotIngame(){
		isIngame = false;
	}
	
	void waitAndTweenButtons(){
		GetComponent<mainmenuClick>().startGameClick(true, false); 
	}
	
	/// <summary>
	/// Places a column top to bottom. With startY 255, buttonHeight 173, allHeight 1095 and three
	/// buttons (bottomButton false), the gap is (1095-173)/2 = 461, so y is -428, -889 and -1350.
	/// With bottomButton true, the gap is allHeight/count, so two buttons with allHeight 922 sit at
	/// -428 and -889.
	/// </summary>
	void setColumButtons(ref List<GameObject> goArr, float startX, float startY, float buttonHeight, float allHeight, bool bottomButton){
		for(int j = 0; j < goArr.Count; j++){
			goArr[j].SetActive(true);
			if(bottomButton){
				goArr[j].transform.localPosition = new Vector3(startX, (-startY)-buttonHeight-(allHeight/goArr.Count*j), goArr[j].transform.localPosition.z);
			}
			else{
				// Keeps the j == 0 case apart, so a one-button column never divides by Count-1 =
				// 0.
				if(j==0){
					goArr[j].transform.localPosition = new Vector3(startX, (-startY)-buttonHeight, goArr[j].transform.localPosition.z);				
				}
				else{
					goArr[j].transform.localPosition = new Vector3(startX, (-startY)-buttonHeight-((allHeight-buttonHeight)/(goArr.Count-1)*j), goArr[j].transform.localPosition.z);
				}
			}
		}
	}
	
	/// <summary>
	/// Used only for an odd option count. The last option goes to a fixed spot below the two
	/// columns, at y -1377, the next step after -889.
	/// </summary>
	void showLastButton(string nameButton){
		GameObject lastButton = cont_buttonsFromEditor.transform.FindChild("btn_"+nameButton).gameObject;
		lastButton.SetActive(true);		
			
		lastButton.transform.localPosition = new Vector3(698f,
			-1377f,							
			0f);
		// The count here is still the odd total, before the entry is removed, so the second
		// argument is false. With 5 options the delay is 0.3*4/6 = 0.2.
		lastButton.GetComponent<tweenButtonGUI>().setTweenParams(0.3f*(listOps.Count-1)/(listOps.Count+1),
				((listOps.Count)%2==0));
		
		cont_buttonsHorizotn.Add(lastButton);
	}
	
	/// <summary>
	/// Every entry must equal one of the thirteen names in the switch. Any other name throws, and
	/// since this runs before any button is touched, the layout is left as it was.
	/// </summary>
	void isCorrectList(){
		bool badOp = false;
		for(int i=0; i<listOps.Count; i++){
			badOp = true;
			switch (listOps[i]) {
			case "music":
				badOp = false;
				break;
			case "sound":
				badOp = false;
				break;
			case "login":
				badOp = false;
				break;
			case "gamestats":
				badOp = false;
				break;
			case "credits":
				badOp = false;
				break;
			case "help":
				badOp = false;
				break;
			case "restorepurch":
				badOp = false;
				break;
			case "removeads":
				badOp = false;
				break;
			case "moregames":
				badOp = false;
				break;
			case "quit":
				badOp = false;
				break;
			case "achievements":
				badOp = false;
				break;
			case "leaderboard":
				badOp = false;
				break;
			case "fullscreen":
				badOp = false;
				break;
			default:
				break;
			}
			
			if(badOp){
				throw new System.Exception("not recognized element options menu");
			}
		}
	}
	
	/// <summary>
	/// Must run before showIngameOption is useful, because it decides which option buttons exist
	/// and where they sit. The vertical branch uses one column; the horizontal branch splits the
	/// list into two columns.
	/// </summary>
	public void prepareIngameTweensOption(){
		
		JsonData jd = JsonMapper.ToObject(optionIngameJSONfile.text);
		listOps = new List<string>();
		for(int i=0; i<jd["arrs"].Count; i++){
			// Off mobile platforms, login and leaderboard are dropped. On mobile, fullscreen and
			// credits are dropped, so the layout depends on the platform.
			if((jd["arrs"][i].ToString()=="login" || jd["arrs"][i].ToString()=="leaderboard") && !Application.isMobilePlatform){
				continue;
			}
			if((jd["arrs"][i].ToString()=="fullscreen" || jd["arrs"][i].ToString()=="credits") && Application.isMobilePlatform){
				continue;
			}
			
			listOps.Add(jd["arrs"][i].ToString());
		}
		
		isCorrectList();
		
		// Hides all children first, so options left out of the list stay hidden.
		for(int i=0; i<cont_buttonsFromEditor.transform.childCount; i++){
			cont_buttonsFromEditor.transform.GetChild(i).gameObject.SetActive(false); 
		}
		if(GlobalGUI.GlobalGUIData.Instance.verticalInterface){
			//for widescreen
			int btn_options_Y = (int)btn_options.GetComponent<BoxCollider>().size.y;
			float startY = 235;
			float startX = 173;
			// With btn_options 136 high and 6 options, the step is (2000-173-136)/5 = 338.2, so
			// buttons sit at y 62, -276.2, -614.4 and so on. With a single option the step is
			// infinite, and only the i == 0 branch keeps y finite.
			float stepOffset = ((2000f-startX-btn_options_Y)/(listOps.Count-1));
			
			int i=0;
			cont_buttons = new List<GameObject>();
			UIWidget cont_widget = cont_buttonsFromEditor.GetComponent<UIWidget>();
			for(i=0; i<listOps.Count; i++){
				cont_buttons.Add(cont_buttonsFromEditor.transform.FindChild("btn_"+listOps[i]).gameObject);
				cont_buttons[i].SetActive(true);
				cont_buttons[i].GetComponent<tweenButtonGUI>().setTweenParams(0.2f+0.2f*i/(listOps.Count+1),
					!(i%2==0));
				if(i==0){
					cont_buttons[i].transform.localPosition = new Vector3(cont_widget.width/2-500 ,
																		  startY-startX, 
					                                                      cont_buttons[i].transform.localPosition.z);				
				}
				else{
					cont_buttons[i].transform.localPosition = new Vector3(cont_widget.width/2-500 , 						
						startY-startX-stepOffset*i, 
						cont_buttons[i].transform.localPosition.z);											
				}
				
				// The tween's target is set to the position just placed, and the tween is turned
				// off, so the button stays where it is until tweenButtonGUI drives it.
				cont_buttons[i].GetComponent<TweenPosition>().to.Set(cont_buttons[i].transform.localPosition.x,
																	 cont_buttons[i].transform.localPosition.y,
																	 0);
				
				cont_buttons[i].GetComponent<TweenPosition>().enabled = false;
			}
		}
		else{//if horizontal
			
			optionsMenu.SetActive(true);
			optionsMenu.transform.FindChild("btn_back").gameObject.SetActive(true);
			
			bool isOddNumber = true;
			if((listOps.Count%2)==0){
				isOddNumber = false;
			}
			
			List<GameObject> column = new List<GameObject>();
	
			cont_buttonsHorizotn = new List<GameObject>();
			
			// The last option is laid out and removed first, so both columns get the same count
			// and the index loops below only see the even remainder.
			if(isOddNumber){//odd number of elements => no secong column
				showLastButton(listOps[listOps.Count-1]);
				listOps.RemoveAt(listOps.Count-1);
			}
			
			// Starts at -1 and adds one inside the loop as well as in the header, so it visits
			// indices 0, 2, 4 and so on: the even entries form the left column at x 139.
			for(int i = -1; i < (listOps.Count); i++){
				i++;
				if(i<listOps.Count){
					column.Add(cont_buttonsFromEditor.transform.FindChild("btn_"+listOps[i]).gameObject);
					cont_buttonsHorizotn.Add(cont_buttonsFromEditor.transform.FindChild("btn_"+listOps[i]).gameObject);
					column[column.Count-1].GetComponent<tweenButtonGUI>().setTweenParams(0.3f*i/(listOps.Count+1), (i%2==0));
				}
			}
			
			float buttonHeight = 173;
			float allHeight = 1095f;
			// Leaves room for the separately placed last button below the columns.
			if(isOddNumber){
				allHeight -= buttonHeight;
			}
			
			setColumButtons(ref column, 139f, 255f, buttonHeight, allHeight, isOddNumber);
			
			column.Clear();
			
			// Starts at 0 with the same double step, so it visits indices 1, 3, 5 and so on: the
			// odd entries form the right column at x 1161.
			for(int i = 0; i < (listOps.Count); i++){
				i++;
				if(i<listOps.Count){
					column.Add(cont_buttonsFromEditor.transform.FindChild("btn_"+listOps[i]).gameObject);
					cont_buttonsHorizotn.Add(cont_buttonsFromEditor.transform.FindChild("btn_"+listOps[i]).gameObject);
					column[column.Count-1].GetComponent<tweenButtonGUI>().setTweenParams(0.3f*i/(listOps.Count+1), (i%2==0));
				}
			}
			
			setColumButtons(ref column, 1161f, 255f, buttonHeight, allHeight, isOddNumber);
		}
	}
	
	/// <summary>
	/// The resting y is the top edge of the view, (Screen.height/2)*orthographicSize + 2. Each
	/// panel starts half a screen plus 500 units off its own side and slides in over 0.5 s.
	/// </summary>
	public void ShowIngamePanels(){		
		Vector3 state_left = new Vector3(0,
			(Screen.height/2)*cameraInt.GetComponent<Camera>().orthographicSize+2f,
			panelLeft.transform.localPosition.z);
		
		Vector3 state_right = new Vector3(0,
			(Screen.height/2)*cameraInt.GetComponent<Camera>().orthographicSize+2f,
			panelRight.transform.localPosition.z);
		
		panelLeft.transform.localPosition = state_left+new Vector3(-Screen.width/2-500,
			0,0);
		panelRight.transform.localPosition = state_right+new Vector3(Screen.width/2+500,
			0,0);
		
		panelLeft.SetActive(true);
		panelRight.SetActive(true);
		
		LeanTween.moveLocal(panelLeft, 
			state_left, 
			0.5f);   
		LeanTween.moveLocal(panelRight, 
			state_right, 
			0.5f);
	}
	/// <summary>
	/// Same resting spot as ShowIngamePanels, but set directly with no tween. ToMinigame uses it
	/// when a tutorial is pending.
	/// </summary>
	public void ShowIngamePanelsForce(){		
		Vector3 state_left = new Vector3(0,
			(Screen.height/2)*cameraInt.GetComponent<Camera>().orthographicSize+2f,
			panelLeft.transform.localPosition.z);
		
		Vector3 state_right = new Vector3(0,
			(Screen.height/2)*cameraInt.GetComponent<Camera>().orthographicSize+2f,
			panelRight.transform.localPosition.z);
		
		panelLeft.SetActive(true);
		panelRight.SetActive(true);
			
		panelLeft.transform.localPosition = state_left;
		panelRight.transform.localPosition = state_right;
	}
	
	
	/// <summary>
	/// Sends each panel two screen widths out to its own side over 0.5 s. The panels are not turned
	/// off.
	/// </summary>
	public void HideIngamePanels(){
		Vector3 state_left = new Vector3(0,
			(Screen.height/2)*cameraInt.GetComponent<Camera>().orthographicSize+2f,
			panelLeft.transform.localPosition.z);
		
		Vector3 state_right = new Vector3(0,
			(Screen.height/2)*cameraInt.GetComponent<Camera>().orthographicSize+2f,
			panelRight.transform.localPosition.z);
						
		state_left += new Vector3(-Screen.width*2, 0, 0);
		state_right += new Vector3(Screen.width*2, 0, 0);
		
		LeanTween.moveLocal(panelLeft, 
			state_left, 
			0.5f);   
		
		LeanTween.moveLocal(panelRight, 
			state_right, 
			0.5f);           
	}
	/// <summary>
	/// Puts the panels at the same off-screen spots as HideIngamePanels, without a tween.
	/// </summary>
	public void HideIngamePanelsForce(){
		Vector3 state_left = new Vector3(0,
			(Screen.height/2)*cameraInt.GetComponent<Camera>().orthographicSize+2f,
			panelLeft.transform.localPosition.z);
		
		Vector3 state_right = new Vector3(0,
			(Screen.height/2)*cameraInt.GetComponent<Camera>().orthographicSize+2f,
			panelRight.transform.localPosition.z);
		
		state_left += new Vector3(-Screen.width*2, 0, 0);
		state_right += new Vector3(Screen.width*2, 0, 0);
		
		panelLeft.transform.localPosition = state_left;
		panelRight.transform.localPosition = state_right;
	}
	
	public static bool getIsIngame(){
		return (isIngame);
	}
	
	/// <summary>
	/// Returns early while a GUI tween is locked, so a caller such as QuitGame may find the menu
	/// still open.
	/// </summary>
	public void hideIngameOption(){	
		if(!isIngame){
			return;
		}
		
		if(StateGUI.Instance.getStateTween()){
			return;
		}
		Singleton<GameManager>.Instance.EventManager.CallOnShowAdsEvent(new EventData("OnShowAdsEvent"));
		
		GameObject.Find("Main Camera").GetComponent<MinigameScript>().PlaySoundHideOption();
		
		// This lock is released only by onCompleteFunc, which is attached to the btn_options tween
		// alone.
		StateGUI.Instance.lockTween("hideIngameOption");
		StateGUI.Instance.stopNeedShowTutorial();
		
		GetComponent<optionState>().resetState();
		MinigameBase.FromOptionsToGame();
		
		// Narrows the options button's collider back from the 4000-wide strip that
		// showIngameOption set.
		btn_options.GetComponent<BoxCollider>().size = new Vector3(250, 136, 0);
		// If spr_back is still where showIngameOption put it, this comes to about
		// -(Screen.height*orthographicSize) - 1. With a height of 1080 and size 1 that is -1081,
		// so the menu moves one screen height up.
		float addY = -spr_back.GetComponent<UIWidget>().height/2*spr_back.transform.localScale.y+
					spr_back.transform.localPosition.y-Screen.height/2*cameraInt.GetComponent<Camera>().orthographicSize;
		
		if(GlobalGUI.GlobalGUIData.Instance.verticalInterface){
			//for widescreen
			LeanTween.moveLocal(btn_options, new Vector3(btn_options.gameObject.transform.localPosition.x, 
				Screen.height/2*cameraInt.GetComponent<Camera>().orthographicSize,
				btn_options.gameObject.transform.localPosition.z), mainMenuRoot.TIME_ANIM).setEase(LeanTweenType.easeOutQuad).setLoopOnce()
				.setOnComplete(onCompleteFunc);
			
			LeanTween.moveLocal(optionsMenu, new Vector3(optionsMenu.gameObject.transform.localPosition.x, 
				-addY,
				optionsMenu.gameObject.transform.localPosition.z), mainMenuRoot.TIME_ANIM).setEase(LeanTweenType.easeOutQuad);
		}
		else{
			// The menu goes up until its centre is half its collider height above the top edge,
			// which takes it fully out of view.
			int optionsMenu_X = (int)optionsMenu.GetComponent<BoxCollider>().size.y;
			float optionsMenuY = Screen.height/2*cameraInt.GetComponent<Camera>().orthographicSize+optionsMenu_X/2;
			
			LeanTween.moveLocal(btn_options, new Vector3(btn_options.gameObject.transform.localPosition.x, 
				Screen.height/2*cameraInt.GetComponent<Camera>().orthographicSize,
				btn_options.gameObject.transform.localPosition.z), mainMenuRoot.TIME_ANIM).setEase(LeanTweenType.easeOutQuad).setLoopOnce()
				.setOnComplete(onCompleteFunc);
			
			LeanTween.moveLocal(optionsMenu, new Vector3(optionsMenu.gameObject.transform.localPosition.x, 
				optionsMenuY,
				optionsMenu.gameObject.transform.localPosition.z), mainMenuRoot.TIME_ANIM).setEase(LeanTweenType.easeOutQuad).setLoopOnce();
		}
		
		// Runs even while the slide is still playing.
		GameObject.Find("UI Root").GetComponent<mainMenuRoot>().calcLeaderboardDataExt();
	}
	
	/// <summary>
	/// showForTutorial skips every guard. Otherwise a second call while already in Options closes
	/// the menu unless ignoreState is set. Ads are hidden after the guards, only when the menu
	/// opens.
	/// </summary>
	public void showIngameOption(bool ignoreState = false, bool showForTutorial = false){
		if(!showForTutorial){
			if(!isIngame){
				return;
			}
			if(MinigameBase.m_state != MinigameBase.MG_State.Normal && MinigameBase.m_state != MinigameBase.MG_State.Options)
				return;
			if(StateGUI.Instance.getStateTween()){
				return;
			}
			// Pressing the options button while the menu is open closes it, unless ignoreState
			// asks for it to be reopened.
			if(MinigameBase.m_state == MinigameBase.MG_State.Options && ignoreState == false){
				hideIngameOption();
				return;
			}
		}
		Singleton<GameManager>.Instance.EventManager.CallOnHideAdsEvent(new EventData("OnHideAdsEvent"));
		
		GameObject.Find("Main Camera").GetComponent<MinigameScript>().PlaySoundShowOption();
		
		// Paired with completeTween in onCompleteFunc once the btn_options tween ends.
		StateGUI.Instance.lockTween("showIngameOption");
		
		GetComponent<optionState>().setState(stateType.state_option);
		MinigameBase.m_state = MinigameBase.MG_State.Options;
		
		// While the menu is open, the options button's collider becomes a 4000-wide strip, which
		// hideIngameOption sets back to 250.
		btn_options.GetComponent<BoxCollider>().size = new Vector3(4000, 136, 0);	
		// The height of this object's collider is the gap that both the button and the menu keep
		// above the bottom of the screen.
		BoxCollider col = GetComponent<BoxCollider>();
		if(GlobalGUI.GlobalGUIData.Instance.verticalInterface){
			spr_back.transform.localPosition = new Vector3(0,
													-Screen.height/2*cameraInt.GetComponent<Camera>().orthographicSize+spr_back.GetComponent<UIWidget>().height/2*spr_back.transform.localScale.y-1,
													0);
			
			LeanTween.moveLocal(btn_options, new Vector3(btn_options.gameObject.transform.localPosition.x, 
				-Screen.height/2*cameraInt.GetComponent<Camera>().orthographicSize+col.size.y,
				btn_options.gameObject.transform.localPosition.z), mainMenuRoot.TIME_ANIM).setEase(LeanTweenType.easeOutQuad).setLoopOnce()
				.setOnComplete(onCompleteFunc);
			
			LeanTween.moveLocal(optionsMenu, new Vector3(optionsMenu.gameObject.transform.localPosition.x, 
				col.size.y,
				optionsMenu.gameObject.transform.localPosition.z), mainMenuRoot.TIME_ANIM).setEase(LeanTweenType.easeOutQuad).setLoopOnce();
		}
		else{
			int optionsMenu_X = (int)optionsMenu.GetComponent<BoxCollider>().size.y;
			// Sets the menu's bottom edge col.size.y above the bottom of the screen. Its centre is
			// half its collider height above that.
			float optionsMenuY = -Screen.height/2*cameraInt.GetComponent<Camera>().orthographicSize+optionsMenu_X/2+col.size.y;
			
			LeanTween.moveLocal(btn_options, new Vector3(btn_options.gameObject.transform.localPosition.x, 
				-Screen.height/2*cameraInt.GetComponent<Camera>().orthographicSize+col.size.y,
				btn_options.gameObject.transform.localPosition.z), mainMenuRoot.TIME_ANIM).setEase(LeanTweenType.easeOutQuad).setLoopOnce()
				.setOnComplete(onCompleteFunc);
			
			LeanTween.moveLocal(optionsMenu, new Vector3(optionsMenu.gameObject.transform.localPosition.x, 
				optionsMenuY,
				optionsMenu.gameObject.transform.localPosition.z), mainMenuRoot.TIME_ANIM).setEase(LeanTweenType.easeOutQuad).setLoopOnce();
			
			BoxCollider backCol = optionsMenu.transform.FindChild("btn_back").gameObject.GetComponent<BoxCollider>();
			// Positions the menu's back button at the top-left of the screen, relative to the
			// menu's target y, then leaves it inactive.
			optionsMenu.transform.FindChild("btn_back").gameObject.transform.localPosition = new Vector3(Mathf.RoundToInt(-Screen.width/2*cameraInt.GetComponent<Camera>().orthographicSize-2),
																						  Mathf.RoundToInt(Screen.height/2*cameraInt.GetComponent<Camera>().orthographicSize-optionsMenuY+2),
																						  backCol.transform.localPosition.z);	
			backCol.gameObject.SetActive(false);
		}
		
		// Resets the menu containers on every open, so earlier moves of them do not carry over.
		cont_Menus.transform.localPosition = Vector3.one;
		cont_buttonsFromEditor.transform.localPosition = new Vector3(-cont_buttonsFromEditor.GetComponent<UIWidget>().width/2,
		                                                             cont_buttonsFromEditor.GetComponent<UIWidget>().height/2,
		                                                             0);
		
		GameObject.Find("UI Root").GetComponent<mainMenuRoot>().isMainMenuActiveNow = false;
	}
	
	/// <summary>
	/// Called once per show or hide, from the btn_options tween only, to release the GUI tween
	/// lock.
	/// </summary>
	private void onCompleteFunc(object obj){		
		StateGUI.Instance.completeTween();
	}
	
	public void SetPoints(long points)
	{
		// Uses the Unity object truth test, so the update is skipped until StartGame has cached
		// the label.
		if (!!txt_Points)
		{
			txt_Points.text = String.Empty + points;
		}
		
	}
	public void SetBestPoints(long points)
	{
		if (!!txt_PointsBest)
		{
			txt_PointsBest.text = String.Empty + points;
			// Refreshes the star's anchors after the text changes, so its anchor-based placement
			// uses the new text.
			star.UpdateAnchors();
		}
		
	}
	
	public void SetMultiplier(int multi){
		if (!!txt_Multiplier)
		{			
			txt_Multiplier.text = String.Empty + multi;
			
			int multiLel = txt_Multiplier.text.Length;
			if(multiLel>3){
				multiLel = 3;
			}
		}
	}
	
	public void QuitGame()
	{	
		// Must run while isIngame is still true; otherwise hideIngameOption would return before
		// closing the menu.
		hideIngameOption();
		isIngame = false;						
		
		if(cont_buttonsHorizotn!=null){
			for(int i=0; i<cont_buttonsHorizotn.Count; i++){
				cont_buttonsHorizotn[i].SetActive(false);
			}
		}
		if(cont_buttons!=null){
			for(int i=0; i<cont_buttons.Count; i++){
				cont_buttons[i].SetActive(false);
			}
		}
		// Sets the main menu's options button back to its non-game tween setup.
		btn_options.GetComponent<option>().prepareTweensOption(0);
		
		MinigameBase.m_state = MinigameBase.MG_State.Disabled;
		
		// Invoked by method name, so renaming waitAndLoadMainScene breaks it silently. The
		// half-second delay lets the menu slide out first.
		Invoke("waitAndLoadMainScene", 0.5f);
	}
	
	/// <summary>
	/// Reached only through the Invoke in QuitGame. It hides the panels, finds the game objects by
	/// name and hands control back to mainMenuRoot.
	/// </summary>
	void waitAndLoadMainScene(){
		HideIngamePanels();		
		
		Singleton<GameManager>.Instance.EventManager.CallOnHideAdsEvent(new EventData("OnHideAdsEvent"));
		
		GameObject.Find("GamePrefab").transform.FindChild("cards_cont").gameObject.SetActive(false);
		GameObject.Find("tasks_cont").gameObject.SetActive(false);
		GameObject.Find("UI Root").GetComponent<mainMenuRoot>().FromMinigameToMainMenu();
	}
	
	/// <summary>
	/// The tutorial flag is read once at the start, and that value alone decides whether the panels
	/// slide in or snap in. The later checks read it again.
	/// </summary>
	IEnumerator ToMinigame(){
		bool startNeedShowTutorial = StateGUI.Instance.needShowTutorial();
		
		// Closes a menu left open by a previous round. On the first run isIngame is false, so this
		// returns without doing anything.
		hideIngameOption();//0.5f - tween for menu
		SetBestPoints(Profile.ProfileManager.Instance.currentProfile().Score);
		SetPoints(0);
		
		if(!StateGUI.Instance.needShowTutorial()){
			MinigameBase mgb = GameObject.Find("Main Camera").transform.GetComponent<MinigameBase>();			
			mgb.ResetMinigame();
			mgb.GameAppearing();
		}
		
		btn_options.GetComponent<option>().SetIngame();	
		btn_back.GetComponent<option>().SetIngame();	
		btn_back.GetComponent<backButtonClick>().enabled = true;
		
		int btn_options_Y = (int)btn_options.GetComponent<BoxCollider>().size.y;
		// Puts the back button at the left edge, one options-button height below the top of the
		// view.
		btn_back.transform.localPosition = new Vector3(-Screen.width/2*cameraInt.GetComponent<Camera>().orthographicSize,
			Screen.height/2*cameraInt.GetComponent<Camera>().orthographicSize-btn_options_Y,							
			btn_back.transform.localPosition.z); 
		
		// Only y is set here. ShowIngamePanels or ShowIngamePanelsForce then moves the panels on
		// x.
		panelLeft.transform.localPosition = new Vector3(panelLeft.transform.localPosition.x, (Screen.height/2)*cameraInt.GetComponent<Camera>().orthographicSize+2f, panelLeft.transform.localPosition.z);
		panelRight.transform.localPosition = new Vector3(panelRight.transform.localPosition.x, (Screen.height/2)*cameraInt.GetComponent<Camera>().orthographicSize+2f, panelRight.transform.localPosition.z);
		
		// Set before the panels are shown, so the show and hide calls made after this point are
		// not ignored.
		isIngame = true;		
		if(!startNeedShowTutorial){
			ShowIngamePanels();
		}
		else{			
			ShowIngamePanelsForce();
		}
		
		// The one-frame-scale wait comes before completeTween, so the lock from the previous step
		// is released only after this setup has run.
		yield return new WaitForSeconds(0.01f);

		StateGUI.Instance.completeTween();
		
		if(!StateGUI.Instance.needShowTutorial()){
			Singleton<GameManager>.Instance.EventManager.CallOnShowAdsEvent(new EventData("OnShowAdsEvent"));
		}
	}
}
