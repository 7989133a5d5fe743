using System.Collections;
using System.Linq;
using UnityEngine;
using System;
using LitJson;
#if UNITY_ANDROID
using GooglePlayGames;
#endif
using Facebook.MiniJSON;
using FBUtil;
using System.Collections.Generic;
using Profile;

namespace Profile { 
	public class ProfileManager {
			private ArrayList profiles;
			private int currentProfileNumber;
			private int s;
			private MobileNativeDialog dialog;
			private bool uploadingScores ;
			private bool _isPlayerLogin;
		
			private static ProfileManager _instance = null;
			
		public ProfileManager()
		{
		  profiles = new ArrayList();
		}
		
		public bool isPlayerLogin {
			get 
			{
				return _isPlayerLogin;
			}
			set
			{
				_isPlayerLogin = value;
			}
		}

		public static ProfileManager Instance 
		{ 
			get 
			{
				if (_instance == null) { 
					_instance = new ProfileManager ();
					return _instance;
				} else { 
					return _instance;
				}
			} 
		}
		
		public void delProfile(string name)
		{
			int i = -1;
			
			for(int j = 0; j < profiles.Count; j++)
			{
				if((profiles[j] as ProfileData).name == name)
				{
					i = j;
					break;
				}
			}
			
			if (i >= 0)
			{
				profiles.RemoveAt(i);
				// The current profile keeps its place; when it was the last one deleted, the one
				// before it becomes current.
				if (i < currentProfileNumber || (currentProfileNumber == profiles.Count && currentProfileNumber > 0))
				{
					currentProfileNumber--;
				}
			}
		}

		public void addNewProfile(string name, string JSONStats, string JSONAchievs)
		{
			profiles.Add(new ProfileData(name, JSONStats, JSONAchievs));
		}
		
		public ArrayList ProfilesList()
		{		
			ArrayList ps = new ArrayList();
			
			foreach (ProfileData i in profiles)
			{
				ps.Add(i.name);
			}
			
			return ps;
		}
		
		public bool setCurrentProfileByName(string newName)
		{
			for (int i = 0; i < profiles.Count; i++ )
			{ 
				var profile = profiles[i] as ProfileData;
				if(profile.name == newName)
				{
					currentProfileNumber = i;
					if (!Application.isMobilePlatform)
					{
						var res = Singleton<GameManager>.Instance.LeaderboardManager.GetScore(profile.name);
						if (res != null)
						{
							profile.Score = Singleton<GameManager>.Instance.LeaderboardManager.GetScore(profile.name).Score;
						}
					}
					return true;
				}
			}
			
			return false;
		}
		
		public ProfileData currentProfile()
		{
			if (profiles.Count == 0 ) { return null; }
			return profiles[currentProfileNumber] as ProfileData;
		}

		public void optionsFacebookClick()
		{
			if(FB.IsLoggedIn)
			{
				facebookRequestLogOut();
			}
			else
			{
				facebookLogIn();
			}
		}

		public void facebookRequestLogOut()
		{
			CustomDialog.ShowDialogBox(OnDialogFBLogOut, Localization.Get("FBLogoutDlgTitle"), Localization.Get("FBLogoutDlgText"));
		}

		private void OnDialogFBLogOut(bool result)
		{
			if (result)
			{
				if (Application.internetReachability != NetworkReachability.NotReachable)
				{
					FB.Logout();
					facebookLogOut();
				}
			}
			else
			{
				Debug.Log("facebookLogOut canceled from user.");
			}
		}
		
		private void facebookLogOut()
		{
			GameObject.Find("facebook_txt").GetComponent<UILocalize>().key = "optMenu_Login";
			GameObject.Find("facebook_txt").GetComponent<UILocalize>().value = Localization.Get("optMenu_Login");
			
			currentProfile().isfacebookLogIn = false;
			PlayerPrefs.SetString("isFBlogIn", ""); 
		}
		
		void OnHideUnity(bool isGameShown)
		{
			if (!isGameShown)
			{
				Time.timeScale = 0;
			}
			else
			{
				Time.timeScale = 1;
			}
		}

		private Action _fbDataCallback;
		 
		public void facebookLogIn(Action fbDataCallback = null)
		{
			_fbDataCallback = fbDataCallback;
			if (!FB.IsLoggedIn)
			{
				FB.Init(this.onInitComplete, this.OnHideUnity);
			}
		}

		private void onInitComplete()
		{
			if(FB.IsLoggedIn)
			{
				loadFBDataAfterLogin();
			}
			else
			{	
				FB.Login("email,publish_actions,user_friends,read_custom_friendlists", LoginCallback);
			}
		}

		private void LoginCallback(FBResult result)
		{
			if (result.Error != null)
				Debug.Log("Error Response:\n" + result.Error);
			else if (!FB.IsLoggedIn)
				Debug.Log("Login cancelled by Player");
			else
			{
				PlayerPrefs.SetString("isFBlogIn", "true");  
				loadFBDataAfterLogin();
			}
		}

		public void loadFBDataAfterLogin()
		{
			if (!FB.IsLoggedIn)
			{
				return;
			}
			
			GameObject.Find("facebook_txt").GetComponent<UILocalize>().key = "optMenu_LogOut";
			GameObject.Find("facebook_txt").GetComponent<UILocalize>().value = Localization.Get("optMenu_LogOut");
			
			this.currentProfile().isfacebookLogIn = true;
		
			LoginCallbackW();
		}
		
		private void LoginCallbackW()
		{
				if (FB.IsLoggedIn)
				{
					FB.API("/" + Consts.FACEBOOK_APP_ID + "/scores?fields=score,user", Facebook.HttpMethod.GET, ScoresCallback);
				}
		}
		
		private void ScoresCallback(FBResult result) {
				if (result.Error != null)
				{
						Debug.LogError(result.Error);
						return;
				}
				
				LeaderboardElement element;
				List<LeaderboardElement> lsElement = new List<LeaderboardElement>();
	
				List<object> scoreList = Util.DeserializeScores(result.Text);
				
				foreach(object score in scoreList)
				{
						Dictionary<string, object> entry = (Dictionary<string, object>) score;
						Dictionary<string, object> user = (Dictionary<string, object>) entry["user"];
						
						string UsersFriendsID = (string)user["id"];
						string UserNick = (string)user["name"];
						
						element = new LeaderboardElement();
						
						element.UserNick = UserNick;
						element.UserID = UsersFriendsID;
						if(UsersFriendsID==FB.UserId)
						{
							element.scoreValue = Mathf.Max(getScoreFromEntry(entry), Instance.currentProfile().FBScore);
						}
						else
						{
							element.scoreValue = getScoreFromEntry(entry);
						}
						element.isFB = true;
						lsElement.Add(element);
						
						if ( String.Equals(UsersFriendsID,FB.UserId))
						{
							Instance.currentProfile().fbName = UserNick;
							Instance.currentProfile().fbID = UsersFriendsID;
							if(Instance.currentProfile().FBScore < (int)element.scoreValue){
								Instance.currentProfile().FBScore = (int)element.scoreValue;
							}
						}
				}
						
				lsElement.Sort( (firstObj, secondObj)=> -firstObj.scoreValue.CompareTo(secondObj.scoreValue));


				LeaderboardElement lel;
				for (int i = 0; i < lsElement.Count; i++) 
				{
						lel = lsElement[i];
						lel.scoreRank = i + 1;
						lsElement[i] = lel;

						if (Instance.currentProfile().fbID == lel.UserID)
						{
							if (Instance.currentProfile().GetStat("PK_HighestRank") != 0)
							{
								Instance.currentProfile().UpdateStat("PK_HighestRank", Mathf.Min( lel.scoreRank, Instance.currentProfile().GetStat("PK_HighestRank")));
							}
							else
							{
								Instance.currentProfile().UpdateStat("PK_HighestRank", lel.scoreRank);
							}

							if(i > 0)
							{
								Instance.currentProfile().targetName = lsElement[i-1].UserNick;
							}
						}
				}				
				
				Instance.currentProfile().setLeaderboardData(lsElement, true);
				Singleton<GameManager>.Instance.EventManager.CallOnLeaderboardChangeEvent(new EventData("OnLeaderboardChangeEvent"));
				
				if (_fbDataCallback != null)
				{
					_fbDataCallback();
				}
		}
		
		private int getScoreFromEntry(object obj) 
		{
				Dictionary<string,object> dict = (Dictionary<string,object>) obj;
				return Convert.ToInt32(dict["score"]);
		}
		
		private void setTarget()
		{		
				
				Dictionary<string, string> smashObject = new Dictionary<string, string>();
				smashObject["profile"] = "Sample Player";
				
				FB.API("/me/"+FB.AppId+":smash", Facebook.HttpMethod.POST , r => {
						Debug.Log("Result smash: "+r.Text);
				}, smashObject);
				
		}
			
		private void startTarget()
		{
				if(FB.IsLoggedIn)
				{
						if (!Instance.currentProfile().isPlayerFirstIleaderboard()){
								setTarget();
						}else{
								Instance.currentProfile().targetName = string.Empty;
								Debug.Log("Player is 1-st. No target.");
						}
				}
		}
	}
}
