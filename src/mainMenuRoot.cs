/*
 * Runs the main menu scene. Start fits three UI cameras to the screen against a fixed reference
 * resolution, then lays out the buttons for portrait or landscape. It also creates and selects a
 * profile, restores the sound toggles and achievements, and authenticates the local social user.
 * Leaderboard events from EventManager either set needUpdateLeaderboard or show the wait sprites;
 * Update consumes that flag and calls UpdateValues, which folds rank and score into the profile's
 * best stats and redraws both leaderboard buttons. calcLeaderboardData is the shared renderer: it
 * fills the numbered row children of a button from the profile's local leaderboard list and places
 * the player and target backings. Handlers are attached in OnEnable and removed in OnDisable, so
 * events reach this object only while it is enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Profile;
using Sound;
using GlobalGUI;

public class mainMenuRoot : MonoBehaviour {
	public static float TIME_ANIM = 0.2f;
	public UICamera cameraFilterPoUpInt;
	public UICamera cameraInt;
	public UICamera cameraFilterInt;
	public GameObject btn_Leaderboard;
	public GameObject btn_Leaderboard1;
	public GameObject btn_Achievements;
	public GameObject btn_Option;
	public GameObject btn_Play;
	public GameObject menu_Achevements;
	public GameObject spr_globalBg;
	public UILabel test;
	public TextAsset statsJSONfile;
	public TextAsset achievsJSONfile;
	
	public TextAsset jsonTestTargetFile;
	public TextAsset jsonLeaderBoardTarget;
	public string testPlayerName;
	
	public GameObject afterGameLeaderboard;
	
	/// <summary>
	/// Raised by the leaderboard change and stop-load handlers and cleared in Update, so the redraw
	/// runs in the next Update call rather than inside the event callback.
	/// </summary>
	public bool needUpdateLeaderboard = false;
	bool isTargetAlreadyFound = false;
	int differenceBetveenPlayers;
	
	private bool _verticalInterfaceInt;
	private Sound.soundTweener soundTween;
	
	public bool isMainMenuActiveNow {
		get {
			return _isMainMenuActiveNow;
		}
		set {
			_isMainMenuActiveNow = value;
		}
	}
	
	private bool _isMainMenuActiveNow;
	
	
	/// <summary>
	/// Setting this mirrors the value into GlobalGUIData and repositions the buttons at once. The
	/// portrait branch rotates the background and the landscape branch rotates the options back
	/// sprite, each by a further -90 degrees rather than to an absolute angle. The landscape branch
	/// also multiplies the existing tween targets, so each assignment changes the layout again.
	/// </summary>
	public bool verticalInterface{
		get{return _verticalInterfaceInt;}
		set{
			_verticalInterfaceInt=value;
			GlobalGUIData.Instance.verticalInterface = value;
			
			spr_globalBg.transform.localScale = new Vector3(2.345f, 2.345f, 1);
			if(_verticalInterfaceInt){
				btn_Play.transform.localPosition = new Vector3(480, 0, 0);
				btn_Achievements.transform.localPosition = new Vector3(-510, -620, 0);
				btn_Leaderboard.transform.localPosition = new Vector3(-510,-20,0);
				UIWidget widgetOption = btn_Option.GetComponent<UIWidget>();
				// Detaching the top anchor keeps the anchor from moving the options button away
				// from the localPosition assigned on the next line.
				widgetOption.topAnchor.target=null;
				// orthographicSize was set in Start to newHeight / Screen.height, so this product
				// is half the reference height. For example, a 1080x1920 portrait screen gives
				// newHeight 2400 and ortho 1.25, and 960 * 1.25 = 1200.
				btn_Option.transform.localPosition = new Vector3(0, Screen.height / 2f * cameraInt.GetComponent<Camera>().orthographicSize, 0);
				
				spr_globalBg.transform.Rotate(new Vector3(0, 0, -90));
				
				//tween positions
				TweenPosition pp = btn_Leaderboard.GetComponent<TweenPosition>();
				BoxCollider bc = btn_Leaderboard.GetComponent<BoxCollider>();
				// Each tween starts at the button's resting position and ends just past the screen
				// edge. Dividing the collider half-height by ortho converts it to the same units;
				// with ortho 1.25 and a collider 200 high, the target y is -1200 - 80 = -1280.
				// Screen.height / 2 is integer division here.
				pp.from.Set(btn_Leaderboard.transform.localPosition.x, btn_Leaderboard.transform.localPosition.y, 
				            btn_Leaderboard.transform.localPosition.z);
				pp.to.Set(btn_Leaderboard.transform.localPosition.x, -Screen.height / 2 * cameraInt.GetComponent<Camera>().orthographicSize - bc.size.y/2 / cameraInt.GetComponent<Camera>().orthographicSize,
				          btn_Leaderboard.transform.localPosition.z);
				
				pp = btn_Achievements.GetComponent<TweenPosition>();
				bc = btn_Achievements.GetComponent<BoxCollider>();
				pp.from.Set(btn_Achievements.transform.localPosition.x, btn_Achievements.transform.localPosition.y, 
				            btn_Achievements.transform.localPosition.z);
				pp.to.Set(btn_Achievements.transform.localPosition.x, -Screen.height / 2 * cameraInt.GetComponent<Camera>().orthographicSize - bc.size.y/2 / cameraInt.GetComponent<Camera>().orthographicSize,
				          btn_Achievements.transform.localPosition.z);
				
				pp = btn_Play.GetComponent<TweenPosition>();
				bc = btn_Play.GetComponent<BoxCollider>();
				pp.from.Set(btn_Play.transform.localPosition.x, btn_Play.transform.localPosition.y, 
				            btn_Play.transform.localPosition.z);
				// Play slides off the top edge, while leaderboard and achievements slide off the
				// bottom.
				pp.to.Set(btn_Play.transform.localPosition.x,  Screen.height / 2 * cameraInt.GetComponent<Camera>().orthographicSize + bc.size.y/2 / cameraInt.GetComponent<Camera>().orthographicSize,
				          btn_Play.transform.localPosition.z);
			}else{
				btn_Play.transform.localPosition = new Vector3(0, -490, 0);
				btn_Option.transform.localPosition = new Vector3(0 ,Screen.height / 2 * cameraInt.GetComponent<Camera>().orthographicSize, 0);
				btn_Leaderboard.transform.localPosition = new Vector3(20, 490, 0);
				btn_Achievements.transform.localPosition = new Vector3(20 ,-103, 0);
				// koeff is the screen aspect relative to 1.6. For 1920x1080, 1.778 / 1.6 gives
				// about 1.11, which pushes each tween's x target farther out; at exactly 16:10 the
				// targets are unchanged.
				float koeff = ((float)Screen.width / (float)Screen.height / 1.6f);
				
				//tween positions
				TweenPosition pp = btn_Leaderboard.GetComponent<TweenPosition>();
				pp.to.Set(pp.to.x * koeff, pp.to.y, pp.to.z);
				
				pp = btn_Achievements.GetComponent<TweenPosition>();
				pp.to.Set(pp.to.x * koeff, pp.to.y, pp.to.z);
				
				pp = btn_Play.GetComponent<TweenPosition>();
				pp.to.Set(pp.to.x * koeff, pp.to.y, pp.to.z);
				
				//rotating options window
				BoxCollider bcolOption = gameObject.transform.FindChild("menu_Options").GetComponent<BoxCollider>();
				bcolOption.size = new Vector3(bcolOption.size.y, bcolOption.size.x);
				gameObject.transform.FindChild("menu_Options").transform.FindChild("spr_back").transform.Rotate(new Vector3(0, 0, -90));
				gameObject.transform.FindChild("menu_Options").transform.FindChild("spr_back").transform.localPosition = new Vector3(gameObject.transform.FindChild("menu_Options").transform.FindChild("spr_back").localPosition.x, 0, 0);
				
			}
		}
	}
	
	private void OnEnable() {
		EventManager.OnLeaderboardChangeEvent += OnLeaderboardUpdate;
		EventManager.OnLeaderboardRankUpdatedEvent += OnUpdateHigestRank;
		EventManager.OnLeaderboardStartLoadEvent += StartShowWaitAnimation;
		EventManager.OnLeaderboardStopLoadEvent += StopShowWaitAnimation;
	}
	
	private void OnDisable() {
		EventManager.OnLeaderboardChangeEvent -= OnLeaderboardUpdate;
		EventManager.OnLeaderboardRankUpdatedEvent -= OnUpdateHigestRank;
		EventManager.OnLeaderboardStartLoadEvent -= StartShowWaitAnimation;
		EventManager.OnLeaderboardStopLoadEvent -= StopShowWaitAnimation;
	}
	
	/// <summary>
	/// This handler only raises the flag; the actual redraw happens in Update.
	/// </summary>
	private void OnLeaderboardUpdate(EventData e) {
		needUpdateLeaderboard = true;
	}
	
	/// <summary>
	/// The flag is cleared before UpdateValues runs, so an event raised during that call schedules
	/// one more pass on the next frame.
	/// </summary>
	void Update() {
		if(needUpdateLeaderboard) {
			needUpdateLeaderboard = false;
			UpdateValues();
		}
	}
	
	public GameObject panelRight;
	public bool verticalInterfaceInEditor;
	public bool verticalContainer;
	
	/// <summary>
	/// The profile is saved on every platform, although Start loads it only on non-mobile
	/// platforms.
	/// </summary>
	void OnApplicationQuit() {
		Profile.ProfileManager.Instance.currentProfile().Save();
	}
	
	// Use this for initialization
	void Start () {
		// The cameras must be sized before verticalInterface is assigned, because the setter reads
		// cameraInt's orthographicSize.
		TextManager.LoadLanguage("en");
		float referenceWidth;
		float refernceHeigth;
		if(verticalInterfaceInEditor){
			referenceWidth = 1536;
			refernceHeigth = 2400;
		}else{
			referenceWidth = 2400;
			refernceHeigth = 1536;
		}
		float newWidth;
		float newHeight;
		
		float aspectRatio = (float)Screen.width/(float)Screen.height;
		// If the screen is wider than the reference, the width is pinned to the reference width;
		// otherwise the height is pinned. In landscape (2400x1536, ratio 1.5625), 1920x1080 gives
		// 2400x1350, while 1024x768 (ratio 1.333) gives 2048x1536.
		if(aspectRatio > referenceWidth/refernceHeigth){
			newWidth = referenceWidth;
			newHeight = referenceWidth/aspectRatio;
		}
		else{
			newWidth = refernceHeigth * aspectRatio;
			newHeight = refernceHeigth;
		}
		
		// The scale and the orthographicSize share newHeight / Screen.height; 1350 / 1080 gives
		// 1.25 for both. The two filter cameras receive the same values.
		cameraInt.transform.localScale = new Vector3(newHeight/Screen.height, newHeight/Screen.height, 1);
		Camera camI = cameraInt.GetComponent<Camera>();
		camI.aspect = newWidth/newHeight;
		camI.orthographicSize = newHeight/Screen.height;
		
		cameraFilterInt.transform.localScale = new Vector3(newHeight/Screen.height, newHeight/Screen.height, 1);
		Camera camF = cameraFilterInt.GetComponent<Camera>();
		float viewAspect = newWidth/newHeight;
		float orthoSize = newHeight/Screen.height;
		camF.aspect = viewAspect;
		camF.orthographicSize = orthoSize;
		
		cameraFilterPoUpInt.transform.localScale = new Vector3(cameraFilterInt.transform.localScale.x, cameraFilterInt.transform.localScale.y, cameraFilterInt.transform.localScale.z);
		Camera camFP = cameraFilterPoUpInt.GetComponent<Camera>();
		camFP.aspect = viewAspect;
		camFP.orthographicSize = orthoSize;
		
		verticalInterface = verticalInterfaceInEditor;
		
		GameObject.Find("Alert").GetComponent<CustomDialog>().init();
		
		// The profile is keyed by an empty nickname. While the name stays empty,
		// calcLeaderboardData hides every row, until SocialLoginCallBack assigns the social user
		// name.
		string nickname = string.Empty;
		Profile.ProfileManager.Instance.addNewProfile(nickname, statsJSONfile.text, achievsJSONfile.text);
		Profile.ProfileManager.Instance.setCurrentProfileByName(nickname);
		if (!UnityEngine.Application.isMobilePlatform) Profile.ProfileManager.Instance.currentProfile().Load();
		
		// All leaderboard rows start hidden; later calcLeaderboardData calls reveal only the rows
		// that get data.
		hideAllLeaderboardsPrefabs();
		if(!UnityEngine.Application.isMobilePlatform) {
			if(Profile.ProfileManager.Instance.currentProfile().Score == 0) {
				Profile.ProfileManager.Instance.currentProfile().Score = 0;
			}
			calcLeaderboardDataInt();
			
		}
		
		GameObject.Find("btn_Option").GetComponent<option>().prepareTweensOption(0f);
		// The music is restarted only if the sound manager already reports it as playing. The two
		// toggle buttons then mirror the manager's music and sound state.
		if (SoundManager.Instance.isPlayingMusic()) {
			SoundManager.Instance.playMusic();
		}
		GameObject.Find("btn_music").GetComponent<btnMusicOnOffGUI>().setMusicToggle(SoundManager.Instance.isPlayingMusic());
		GameObject.Find("btn_sound").GetComponent<btnSoundOnOffGUI>().setSoundToggle(SoundManager.Instance.isPlayingSound());
		menu_Achevements.GetComponent<achievementsMenuGUI>().init();
		
		// When a TempBackUI object is present, the menu plays its return tween and the object is
		// destroyed 0.8 seconds later by DestroyTempBackUI.
		GameObject tempBackUI = GameObject.Find("TempBackUI");
		if(tempBackUI != null) {
			Invoke("DestroyTempBackUI", 0.8f);
			startTween();
		}
		else {
		}
		
		if(Profile.ProfileManager.Instance.currentProfile().isfacebookLogIn) {
			GameObject uiRoot = GameObject.Find("UI Root");
			uiRoot.GetComponent<mainMenuRoot>().calcLeaderboardData(btn_Leaderboard, Profile.ProfileManager.Instance.currentProfile().name);
			uiRoot.GetComponent<mainMenuRoot>().calcLeaderboardData(btn_Leaderboard1, Profile.ProfileManager.Instance.currentProfile().name);
		}
		
		menu_Achevements.GetComponent<achievementsMenuGUI>().prepareMenu();
		
		if (Profile.ProfileManager.Instance.currentProfile().isfacebookLogIn) {
			GameObject.Find("facebook_txt").GetComponent<UILocalize>().key = "optMenu_LogOut";
			GameObject.Find("facebook_txt").GetComponent<UILocalize>().value = Localization.Get("optMenu_LogOut");
		}
		
		// An earlier login recorded in PlayerPrefs under "isFBlogIn" is restored automatically,
		// but only when a network is reachable and the profile is not already logged in.
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			if ((PlayerPrefs.GetString("isFBlogIn") == "true")) {
				if (!Profile.ProfileManager.Instance.currentProfile().isfacebookLogIn) {
					ProfileManager.Instance.facebookLogIn(null);
				}
			}
			
		}
		
		
		MinigameBase.InitLocalization("en");
		
		isMainMenuActiveNow = true;
		// The result arrives in SocialLoginCallBack.
		Social.localUser.Authenticate (SocialLoginCallBack);
	}
	
	/// <summary>
	/// On success, the social user name replaces the profile name and is stored under "userN". The
	/// leaderboard is then loaded and redrawn under that name, which is what makes rows appear. On
	/// failure, only a log line is written.
	/// </summary>
	void SocialLoginCallBack(bool success) {
		if (success) {
			Profile.ProfileManager.Instance.currentProfile().name = Social.Active.localUser.userName;
			Profile.ProfileManager.Instance.isPlayerLogin = true;
			PlayerPrefs.SetString("userN", Social.Active.localUser.userName);
			PlayerPrefs.Save();
			
			Profile.ProfileManager.Instance.currentProfile().LoadLeaderboard();
			calcLeaderboardDataInt();
			
			menu_Achevements.GetComponent<achievementsMenuGUI>().LoadAchievements();
			
	   } else {
			Debug.Log("auth failed");
		}
		
  }
	
	/// <summary>
	/// Ending the load only raises the flag; UpdateValues then turns the wait sprites off and
	/// redraws.
	/// </summary>
	void StopShowWaitAnimation(EventData e) {
		needUpdateLeaderboard = true;
	}
	
	/// <summary>
	/// The current data is redrawn first, so the wait sprite lands on the row that currently shows
	/// the player's name.
	/// </summary>
	void StartShowWaitAnimation(EventData e) {
		calcLeaderboardDataInt();
		ShowWaitAnimation(btn_Leaderboard, true);
		ShowWaitAnimation(btn_Leaderboard1, true);
	}
	
	/// <summary>
	/// Rank is better when lower, so the stored highest rank keeps the minimum, and score keeps the
	/// maximum; a stored 0 counts as unset. For example, a stored rank of 12 and a current rank of
	/// 8 store 8, while a stored 0 and a rank of 15 store 15.
	/// </summary>
	void UpdateValues() {
		int playerRank = ProfileManager.Instance.currentProfile().LBRank;
		int playerMoney = ProfileManager.Instance.currentProfile().Score;
		
		ShowWaitAnimation(btn_Leaderboard, false);
		ShowWaitAnimation(btn_Leaderboard1, false);
		if (ProfileManager.Instance.currentProfile().GetStat("TM_HighestRank") != 0) {
			ProfileManager.Instance.currentProfile().UpdateStat("TM_HighestRank", Mathf.Min(playerRank, ProfileManager.Instance.currentProfile().GetStat("TM_HighestRank")));
		} else {
			ProfileManager.Instance.currentProfile().UpdateStat("TM_HighestRank", playerRank);
		}
		
		if (ProfileManager.Instance.currentProfile().GetStat("TM_BestScore") != 0) {
			ProfileManager.Instance.currentProfile().UpdateStat("TM_BestScore", Mathf.Max(playerMoney, ProfileManager.Instance.currentProfile().GetStat("TM_BestScore")));
		} else {
			ProfileManager.Instance.currentProfile().UpdateStat("TM_BestScore", playerMoney);
		}
		
		calcLeaderboardDataInt();
		calcLeaderboardDataExt();
	}
	
	void DestroyTempBackUI() {
		GameObject tempBackUI = GameObject.Find("TempBackUI");
		Destroy(tempBackUI);
	}
	
	void startTween() {
		btn_Play.GetComponent<mainmenuClick>().backToMenuClickRestart();
	}
	
	/// <summary>
	/// Unlike calcLeaderboardDataInt, this also hides the MainMenuLeaderboard child and re-enables
	/// both cont_lines containers when a network is reachable.
	/// </summary>
	public void calcLeaderboardDataExt() {
		btn_Leaderboard.transform.Find("MainMenuLeaderboard").gameObject.SetActive(false);
		calcLeaderboardData(btn_Leaderboard, Profile.ProfileManager.Instance.currentProfile().name);
		calcLeaderboardData(btn_Leaderboard1, Profile.ProfileManager.Instance.currentProfile().name);
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			btn_Leaderboard.transform.FindChild("cont_lines").gameObject.SetActive(true);
			btn_Leaderboard1.transform.FindChild("cont_lines").gameObject.SetActive(true);
		}
	}
	
	void calcLeaderboardDataInt() {
		
		calcLeaderboardData(btn_Leaderboard, Profile.ProfileManager.Instance.currentProfile().name);
		calcLeaderboardData(btn_Leaderboard1, Profile.ProfileManager.Instance.currentProfile().name);
	}
	
	/// <summary>
	/// This fills a LeaderboardMainMenuUI list component instead of the fixed rows. It flags the
	/// entry whose nick equals UserNick, repositions the grid and then locates that entry by name.
	/// </summary>
	void calcLeaderboardDataPC(GameObject btnLB, string UserNick) {
		LeaderboardMainMenuUI lmmu = btnLB.transform.Find("MainMenuLeaderboard").GetComponent<LeaderboardMainMenuUI>();
		if (lmmu != null) {
			lmmu.ClearList();
			List<Profile.LeaderboardElement> lbElements = Profile.ProfileManager.Instance.currentProfile().getLeaderboardDataLocal(false);
			if(lbElements != null) {
				foreach(var lbElem in lbElements) {
					lmmu.Add(lbElem.scoreRank.ToString(), lbElem.UserNick, lbElem.scoreValue.ToString(), UserNick==lbElem.UserNick);
				}
				lmmu.Grid.Reposition();
				lmmu.LocateItemByName(UserNick);
			} else {
				Debug.Log("Leaderboard table is empty");
			}
		} else {
			Debug.Log("Component LeaderboardMainMenuUI not found in "+btnLB.name);
		}
	}
	
	/// <summary>
	/// Rows 0 to 4 are checked. Only the row whose name label equals the current profile name can
	/// show the wait sprite, and only on mobile platforms; every other row has it turned off.
	/// </summary>
	public void ShowWaitAnimation(GameObject btn_LeaderB, bool enableAnimation) {
		GameObject btn_LeaderboardLine;
		Transform contboard = btn_LeaderB.transform.Find("cont_lines");
		if(contboard != null) {
			for(int i = 0; i < 5; i++) {
				btn_LeaderboardLine = contboard.transform.Find("pref_lineLeaderboard_" + i.ToString()).gameObject;
				if(btn_LeaderboardLine != null) {
					if(Profile.ProfileManager.Instance.currentProfile() != null) {
						if(btn_LeaderboardLine.transform.FindChild("txt_Name").gameObject.GetComponent<UILabel>().text == Profile.ProfileManager.Instance.currentProfile().name) {
							btn_LeaderboardLine.transform.FindChild("sprite_Wait").gameObject.GetComponent<UISprite>().enabled = enableAnimation && UnityEngine.Application.isMobilePlatform;
						} else {
							btn_LeaderboardLine.transform.FindChild("sprite_Wait").gameObject.GetComponent<UISprite>().enabled = false;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Both buttons must have a cont_lines child holding rows pref_lineLeaderboard_0 through _4.
	/// </summary>
	public void hideAllLeaderboardsPrefabs() {
		Transform contboard1 = btn_Leaderboard.transform.Find("cont_lines");
		Transform contboard2 = btn_Leaderboard1.transform.Find("cont_lines");
		for(int i = 0; i < 5 ; i++) {
			contboard1.transform.Find("pref_lineLeaderboard_" + i.ToString()).gameObject.SetActive(false);
			contboard2.transform.Find("pref_lineLeaderboard_" + i.ToString()).gameObject.SetActive(false);
		}
		
	}
	
	/// <summary>
	/// Rows are looked up by index for every child of cont_lines, so each child must be named
	/// pref_lineLeaderboard_0 up to childCount - 1. With an empty UserNick, all rows are hidden and
	/// nothing else changes.
	/// </summary>
	public void calcLeaderboardData(GameObject btn_LeaderB, string UserNick) {
		List<GameObject> rows = new List<GameObject>();
		
		//find all leaderboard pref lines
		Transform contboard = btn_LeaderB.transform.Find("cont_lines");
		for(int i = 0; i < contboard.childCount; i++) {
			rows.Add(contboard.transform.Find("pref_lineLeaderboard_" + i.ToString()).gameObject);
		}
		
		if(UserNick == string.Empty) {
			for(int i = 0; i < rows.Count; i++) {
				rows[i].SetActive(false);
			}
			return;
		}
		
		List<Profile.LeaderboardElement> lbElements = ProfileManager.Instance.currentProfile().getLeaderboardDataLocal(false);
		
		// With no entries, a single placeholder for the player is added with rank 0 and score 0,
		// which the rows display as " -".
		if (lbElements == null || lbElements.Count == 0 ){
			if (lbElements==null) lbElements = new List<LeaderboardElement>();
			
		
		LeaderboardElement playerElement;
			playerElement= new LeaderboardElement();
			playerElement.UserNick = UserNick;
			playerElement.scoreValue = 0;
			playerElement.scoreRank = 0;
			lbElements.Add(playerElement);

		}
		
		

		//variables for refreshing
		List<LeaderboardElement> lbEToRefresh = new List<LeaderboardElement>();
		GameObject spr_playBack = btn_LeaderB.transform.Find("spr_backPlayer").gameObject;
		GameObject spr_targetBack = btn_LeaderB.transform.Find("spr_backTarget").gameObject;
		spr_playBack.SetActive(false);
		spr_targetBack.SetActive(false);
		
		bool isTargetNear = false;
		// This checks whether the player appears among the entries that fit in the visible rows.
		for(int i = 0; i < Mathf.Min(lbElements.Count, rows.Count); i++) {
			if(lbElements[i].UserNick == UserNick) {
				isTargetNear = true;
				break;
			}
		}
		if(isTargetNear)
		{
			for(int i = 0; i < Mathf.Min(rows.Count, lbElements.Count); i++) {
				lbEToRefresh.Add(lbElements[i]);
			}
			
		}
		else {
			// When the player is beyond the visible rows, the first rows.Count - 1 entries are
			// kept and the player's own entry is appended for the last row. With 5 rows, 12
			// entries and the player at index 9, indices 0 to 3 and then 9 are shown. If the
			// player is absent, the last row stays hidden.
			for(int i = 0; i < lbElements.Count; i++) {
					if (i>= rows.Count -1 ) {
						if (lbElements[i].UserNick == UserNick){
							lbEToRefresh.Add(lbElements[i]);
						} 
					}else{
						lbEToRefresh.Add(lbElements[i]);
					} 
			}	
			
		}
		
		//refresh rows
		for(int i = 0; i < rows.Count; i++) {
			if(lbEToRefresh.Count>i){
				rows[i].SetActive(true);
				// A rank or score of 0 is shown as " -".
				rows[i].transform.FindChild("txt_num").gameObject.GetComponent<UILabel>().text = (lbEToRefresh[i].scoreRank == 0 ? " -" : lbEToRefresh[i].scoreRank.ToString());
				rows[i].transform.FindChild("txt_Name").gameObject.GetComponent<UILabel>().text = lbEToRefresh[i].UserNick;
				rows[i].transform.FindChild("txt_Score").gameObject.GetComponent<UILabel>().text = (lbEToRefresh[i].scoreValue == 0 ? " -" : lbEToRefresh[i].scoreValue.ToString());
				// A row that matches the target name takes the target branch, even when it is also
				// the player. In that case the player backing is left hidden. The marker of the last
				// refresh is cleared first.
				rows[i].transform.FindChild("txt_Score").gameObject.transform.FindChild("spr_target").gameObject.SetActive(false);
				if(PlayerPrefs.GetString("targetName") != null) {
					if(lbEToRefresh[i].UserNick == PlayerPrefs.GetString("targetName")) {
						rows[i].transform.FindChild("txt_Score").gameObject.transform.FindChild("spr_target").gameObject.SetActive(true);
						spr_targetBack.SetActive(true);
						// The backing sits 31 units below the row's y and takes its x and z from
						// the player backing.
						spr_targetBack.transform.localPosition = new Vector3(spr_playBack.transform.localPosition.x,
						                                                     rows[i].transform.localPosition.y - 31,
						                                                     spr_playBack.transform.localPosition.z);
						
						
					} else if(UserNick == lbEToRefresh[i].UserNick) {
						spr_playBack.transform.localPosition = new Vector3(spr_playBack.transform.localPosition.x,
						                                                   rows[i].transform.localPosition.y - 31,
						                                                   spr_playBack.transform.localPosition.z);
						spr_playBack.gameObject.SetActive(true);
						
						
						if(i<=0) {
							//if first row
							spr_targetBack.gameObject.SetActive(false);
						}
					}
				}
					
			} else {
				rows[i].SetActive(false);
			}
			
		}
	}
	
	/// <summary>
	/// This asks the minigame to run its disappearing step, puts the background behind other
	/// widgets at depth -1, and moves it to local position (1, 1, 0). It then replays the menu
	/// tween and, when the profile's isfacebookLogIn flag is set, redraws both leaderboards.
	/// </summary>
	public void FromMinigameToMainMenu() {
		MinigameBase minigameScript = GameObject.Find("Main Camera").transform.GetComponent<MinigameBase>();
		minigameScript.GameDissapearing();
		
		spr_globalBg.GetComponent<UIWidget>().depth = -1;
		spr_globalBg.transform.localPosition = Vector2.one;
		
		startTween();
		
		if(Profile.ProfileManager.Instance.currentProfile().isfacebookLogIn) {
			GameObject.Find("UI Root").GetComponent<mainMenuRoot>().calcLeaderboardData(btn_Leaderboard, Profile.ProfileManager.Instance.currentProfile().name);
			GameObject.Find("UI Root").GetComponent<mainMenuRoot>().calcLeaderboardData(btn_Leaderboard1, Profile.ProfileManager.Instance.currentProfile().name);
		}
		
		menu_Achevements.GetComponent<achievementsMenuGUI>().prepareMenu();
		
		
	}
	
	/// <summary>
	/// PK_HighestRank follows the same rule as TM_HighestRank: a lower rank wins, and 0 means
	/// unset. A player missing from the leaderboard leaves the stat unchanged.
	/// </summary>
	void OnUpdateHigestRank(EventData e) {
		LeaderboardRow row = Singleton<GameManager>.Instance.LeaderboardManager.GetScore(Profile.ProfileManager.Instance.currentProfile().name);
		if (row != null) {
			int playerRank = Singleton<GameManager>.Instance.LeaderboardManager.GetScore(Profile.ProfileManager.Instance.currentProfile().name).Rank;
			if (Profile.ProfileManager.Instance.currentProfile().GetStat("PK_HighestRank") != 0) {
				Profile.ProfileManager.Instance.currentProfile().UpdateStat("PK_HighestRank", Mathf.Min(playerRank, Profile.ProfileManager.Instance.currentProfile().GetStat("PK_HighestRank")));
			} else {
				Profile.ProfileManager.Instance.currentProfile().UpdateStat("PK_HighestRank", playerRank);
			}
		}
		
	}
}
