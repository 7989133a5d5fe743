/*
 * Holds one player's profile: name, settings, best score, achievement progress and stat values. It
 * pushes score changes to the local leaderboard, the platform leaderboard and social scores. The
 * constructor builds achievements and stats from JSON definitions; on mobile they are seeded from
 * PlayerPrefs, while elsewhere Save and Load keep them in profile.json under the persistent data
 * path. Score and FBScore can only rise through their setters, and each keeps the other in step,
 * while UpdateScoreForce and ResetScore write the backing fields directly. Leaderboard lists live
 * in a TargetRevengeManager that this class creates and forwards to, and the scene's achievements
 * button is refreshed from ProfileManager's current profile.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;
using System.Text;
using LitJson;
using GooglePlayGames;
using System;
using System.Linq;
using Facebook.MiniJSON;

namespace Profile
{  
	[System.Serializable]
	public class ProfileData
	{
		private string _name;
		/// <summary>
		/// Stat values keyed by the stat IDs listed in the stats JSON; no other key is ever added
		/// here.
		/// </summary>
		private Dictionary<string, float> listStats ;
		/// <summary>
		/// Achievements keyed by their name field; the lookups by Android or iOS ID scan the values
		/// instead.
		/// </summary>
		private Dictionary<string, AchievementElement> listAch;

		public string fbID;

		public int Fullscreen;
		public int screenWidth;
		public int screenHeight;
		public int Music;
		public int Sound;
		public int LBRank;

		public string name 
		{
			get { return this._name; }
			set	{ this._name = value; }
		}

		
		public string fbName { get; set; }

		public bool AspectRatio{ get; set; }

		public bool NeedShowTutorial{ get; set; }

		/// <summary>
		/// Name of the achievement last shown on the button, persisted under the lastAchievementID
		/// PlayerPrefs key.
		/// </summary>
		private string lastAchievementID;

		public string targetName { get; set; }
		public int FBScore { 
			// Reading also syncs: if _score has moved away, _fbScore is raised to the larger of
			// the two and passed on. Example: _score 500 and _fbScore 100 give _fbScore 500, a
			// local update and setPlayerFBScores(500); a second read changes nothing.
			get
			{
				if (_fbScore != _score) {
					_fbScore = Mathf.Max(_fbScore, _score);
					targetRevengeManager.UpdatePlayerScoreLocal();
					setPlayerFBScores(_fbScore);
				}
				return _fbScore;
			}
			set
			{ 
				// Only a higher value is taken. The backing field is written before Score is
				// touched, so Score's setter then finds FBScore already equal and does not call
				// back here.
				if (_fbScore < value) {
					_fbScore = value;
					UpdateStat ("PK_BestScore", value);
					targetRevengeManager.UpdatePlayerScoreLocal();
					setPlayerFBScores(value);

					if (this.Score < value)
					{
						Score = value;
					}
				}
			}
		}

		public int Score {
			get { return this._score; }
			set { 
				// A value of 0 is always passed to the leaderboard manager, which ResetScore uses,
				// but it cannot lower _score, because only higher values get past the next check.
				if(value == 0)
				{
					Singleton<GameManager>.Instance.LeaderboardManager.SetScore(name, name, value);
				}
				
				if(_score < value)
				{
					// _score is set first so the FBScore getter below raises _fbScore to at least
					// this value and returns it; FBScore's setter is therefore not re-entered from
					// here and the two setters cannot loop.
					_score = value;

					UpdateStat ("PK_BestScore", value);
					
					if (this.FBScore < value)
					{
						FBScore = value;
					}
					
					targetRevengeManager.UpdatePlayerScoreLocal();

					Singleton<GameManager>.Instance.EventManager.CallOnLeaderboardStartLoadEvent(new EventData("OnLeaderboardStartLoadEvent"));
					// The report is asynchronous; only on success is the leaderboard reloaded, and
					// that reload overwrites both scores with the server's value through
					// UpdateScoreForce.
					Social.ReportScore (value, Consts.ANDROID_LEADERBOARD, 
				                    (bool success) => {
						if (success){
							LoadLeaderboard();
						}
					});			

					Singleton<GameManager>.Instance.LeaderboardManager.SetScore(name, name, value);
				}
			}
		}

		private int _score;

		public int _fbScore;

		public CardCombinations CollectedCombinations;

		public int CombinationsCount
		{
			get
			{
				int count = 0;
				// Counts every enum value whose bits are all set, leaving out None, which has none.
				foreach (CardCombinations combination in Enum.GetValues(typeof(CardCombinations)))
				{
					if (combination != CardCombinations.None && (this.CollectedCombinations & combination) == combination)
					{
						count ++;
					}
				}
				return count;
			}
			set {}
		}

		public bool isfacebookLogIn { get; set; }

		private int _rank;

		private TargetRevengeManager targetRevengeManager;


		/// <summary>
		/// Both JSON strings must hold an arrs array, as read by initAchievementsList and
		/// initStatsList; leaderboard data comes later through initLeaderboardData.
		/// </summary>
		public ProfileData(string _name, string JSONStats, string JSONAchievs)
		{
			name = _name;
			isfacebookLogIn = false;
			initAchievementsList(JSONAchievs);
			initStatsList(JSONStats);

			targetRevengeManager = new TargetRevengeManager();
		}

		public void initLeaderboardData(string jsonLeaderBoardTarget, string jsonTestTarget, string playerNameInt)
		{
			targetRevengeManager.initLeaderboardData(jsonLeaderBoardTarget, jsonTestTarget, playerNameInt);
		}

		/// <summary>
		/// Sets both scores with none of the setters' side effects: no stat update, no reporting,
		/// no reload. The value is taken as is, even when it is lower.
		/// </summary>
		public void UpdateScoreForce(int value)
		{
			_score = value;
			_fbScore = value;
		}

		public List<LeaderboardElement> getLeaderboardDataLocal(bool fbOnly)
		{
			List<LeaderboardElement> lbList;

			// Mobile lists come from targetRevengeManager, other platforms from the local
			// LeaderboardManager; the result is split by isFB, and a null list is returned as
			// null.
			if(Application.isMobilePlatform)
			{
				lbList = targetRevengeManager.getLeaderboardDataLocal();
			}
			else
			{
				lbList = Singleton<GameManager>.Instance.LeaderboardManager.getLeaderboardDataLocal();
			}

			if(lbList != null)
			{
				if(fbOnly)
				{
					lbList = lbList.Where(k => k.isFB).ToList();
				} 
				else
				{
					lbList = lbList.Where(k => !k.isFB).ToList();
				}
			}

			return lbList;
		}

		public void clearLeaderboardData()
		{
			targetRevengeManager.clearLeaderboardData();
		}

		public void LoadLeaderboard()
		{
			Singleton<GameManager>.Instance.EventManager.CallOnLeaderboardStartLoadEvent(new EventData("OnLeaderboardStartLoadEvent"));
			
			// All-time global scores for the configured leaderboard; loading is asynchronous and
			// only a successful load reaches LoadUsersAndDisplay.
			ILeaderboard lb =  GooglePlayGames.PlayGamesPlatform.Instance.CreateLeaderboard();
			lb.id =  Consts.ANDROID_LEADERBOARD;
			lb.timeScope = TimeScope.AllTime;
			lb.userScope = UserScope.Global;
			
			lb.LoadScores(ok => {
				if (ok) {
					
					LoadUsersAndDisplay(lb);
				} else {
					Debug.Log("Error retrieving leaderboard!");
				}				
			});
		}
		
		private void LoadUsersAndDisplay(ILeaderboard lb) {
			// The player's own entry replaces both scores and LBRank directly, so loading does not
			// report the score again.
			UpdateScoreForce( (int)lb.localUserScore.value);
			LBRank = lb.localUserScore.rank;
			
			List<LeaderboardElement> ls = new List<LeaderboardElement>();
			LeaderboardElement element;
			
			foreach(IScore sc in lb.scores)
			{
				element = new LeaderboardElement();
				
				element.UserID = sc.userID;
				element.scoreRank = sc.rank;
				element.scoreValue = sc.value;
				element.isFB = false;
				
				ls.Add(element);
			}
			
			if(ls != null)
			{
				// Ascending rank puts the best entry first; the list is handed over as non-social
				// data.
				ls.Sort((a,b) => a.scoreRank.CompareTo(b.scoreRank)); 
			}
			
			targetRevengeManager.setLeaderboardData(ls, false);
		}


		public void ResetScore()
		{
			// Order matters: the local leaderboard is cleared and regenerated before Score = 0
			// writes a zero entry for the name Player, and the backing fields are zeroed
			// afterwards because the setter cannot lower them.
			name = "Player";

			Singleton<GameManager>.Instance.LeaderboardManager.Clear();
			Singleton<GameManager>.Instance.LeaderboardManager.GenerateTestData();

			Score = 0;

			_score = 0;
			_fbScore = 0;

			CollectedCombinations = CardCombinations.None;
			// On mobile initAchievementsList reads the set back from PlayerPrefs, so it is cleared there too.
			if(Application.isMobilePlatform)
			{
				PlayerPrefs.SetInt("CollectedCombinations", (int)CollectedCombinations);
			}
			
			// Definitions come from the files on the UI Root object; on mobile initStatsList
			// re-reads the stored values, so the listed stats are zeroed below through UpdateStat,
			// which also saves them.
			initAchievementsList(GameObject.Find("UI Root").GetComponent<mainMenuRoot>().achievsJSONfile.text);
			initStatsList(GameObject.Find("UI Root").GetComponent<mainMenuRoot>().statsJSONfile.text);
			
			UpdateStat ("PK_TotalGames", 0);
			UpdateStat ("PK_BestScore", 0);
			UpdateStat ("PK_HandsMade", 0);
			
			UpdateStat ("PK_HighestHandScore", 0);
			UpdateStat ("PK_HighestMulti", 0);
			
			UpdateStat ("PK_HighestRank", 0);
			UpdateStat ("PK_MostHandsInGame", 0);

			// An empty ID refreshes only the done/total counter on the button.
			UpdabeBtnAchievements(string.Empty);
		}

		public void setLeaderboardData(List<LeaderboardElement> arr, bool isFB)
		{
			targetRevengeManager.setLeaderboardData(arr, isFB);
		}

		public bool isPlayerFirstIleaderboard()
		{
			return targetRevengeManager.isPlayerFirstIleaderboard();
		}
		
		public void SetAchievValueCurrent(string achiev_ID, int value)
		{
			// Unknown keys are ignored; the key is the achievement name, not a platform ID.
			if((listAch.Count > 0) && listAch.ContainsKey(achiev_ID))
			{
				AchievementElement ae = listAch[achiev_ID];
				ae.valueCurrent = value;
				listAch[achiev_ID]= ae;
			}
		}

		public List<string> getAchievementsIDsList()
		{
			List<string> achievementsList = new List<string>();

			foreach (KeyValuePair<string, AchievementElement> ach in listAch)
			{
				achievementsList.Add(ach.Value.androidID);
			}

			return achievementsList;
		}

		public void setTargetPlace(int rank)
		{
			_rank = rank;
		}

		public int getTargetPlace()
		{
			return _rank;
		}

		public int getTargetScores()
		{
			return 340;
		}

		public Dictionary<string, float> getStatsList()
		{
			return listStats;
		}

		public void SaveStatsList()
		{
			// Only mobile stores stats in PlayerPrefs, each under its own stat ID; other platforms
			// keep them in profile.json through Save.
			if(Application.isMobilePlatform)
			{
				List<string> keys = listStats.Keys.Select(k => k).ToList();
				
				foreach(string i in keys)
				{
					PlayerPrefs.SetFloat(i, listStats[i]); 
				}
				PlayerPrefs.Save();
			}
		}
		
		public void UpdateStat(string id, float value)
		{
			// Unknown stat IDs are dropped; each accepted change rewrites and saves every stat on
			// mobile.
			if (listStats.ContainsKey (id)) {
				listStats [id] = value;
				SaveStatsList();
			}
		}
		
		public float GetStat(string id)
		{
			if (listStats.ContainsKey (id)) {
				return listStats [id];
			}
			return 0f;
		}

		public Dictionary<string, AchievementElement> getAchievementsList()
		{
			return listAch;
		}

		public int getDoneAchievementsCount()
		{
			int count = 0;
			foreach (KeyValuePair<string, AchievementElement> ach in listAch)
			{
				if (ach.Value.isAchDone)
				{
					count ++;
				}
			}
			return count;
		}

		public void setPlayerFBScores(int score)
		{	
			// Posts only on mobile while logged in; once a reply arrives, whatever its result,
			// ProfileManager reloads the social scores, and its callback raises FBScore only if
			// the server reports more.
			if (Application.isMobilePlatform) 
			{
				if (FB.IsLoggedIn)
				{
					Dictionary<string, string> myScore = new Dictionary<string, string>();
					myScore["score"] = score.ToString();
					
					FB.API("/me/scores", Facebook.HttpMethod.POST , r => {
						ProfileManager.Instance.loadFBDataAfterLogin();
					}, myScore);
				}
			}
		}

		public void AchievementSetCurrentValue(string id, double value)
		{
			foreach (KeyValuePair<string, AchievementElement> ach in listAch)
			{
				// Matches by Android ID and updates only the first achievement whose valueMax is
				// above 1, scaling value as a percentage of valueMax.
				if ((ach.Value.androidID == id) && (ach.Value.valueMax > 1))
				{
					AchievementElement ae = ach.Value;
					ae.valueCurrent = (ach.Value.valueMax/100)*(float)value; 
					// Returning right after the write also stops the enumeration over the
					// dictionary that was just changed.
					listAch[ach.Key] = ae;
					return;
				}
			}
		}

		public void initAchievementFromPlatformAndroid(string AchievAndr_id)
		{
			// Translates a platform ID to the achievement name; an unmatched ID changes nothing.
			foreach (KeyValuePair<string, AchievementElement> ach in listAch)
			{
				if (ach.Value.androidID == AchievAndr_id)
				{
					initAchievementFromPlatform(ach.Value.name);
					return;
				}
			}
		}
		
		public void initAchievementFromPlatformIOS(string AchievIOS_id)
		{
			foreach (KeyValuePair<string, AchievementElement> ach in listAch)
			{
				if (ach.Value.iosID == AchievIOS_id)
				{
					initAchievementFromPlatform(ach.Value.name);
					return;
				}
			}
		}

		private void initAchievementFromPlatform(string Achiev_id)
		{
			foreach (KeyValuePair<string, AchievementElement> ach in listAch)
			{
				if (ach.Value.name == Achiev_id)
				{
					AchievementElement ae = ach.Value;
					// A completed achievement gets its full value, and then the button is
					// refreshed from the stored last achievement.
					ae.valueCurrent = ach.Value.valueMax;
					ae.isAchDone = true;
					listAch[ach.Key] = ae;
					
					checkForLastAchievements ();
					
					return;
				}
			}
		}

		private void initAchievementsList(string JSONstr)
		{	
			if(Application.isMobilePlatform)
			{
				// Read before the list is built, because RunTheGamut's current value is taken from
				// CombinationsCount.
				CollectedCombinations = (CardCombinations)PlayerPrefs.GetInt("CollectedCombinations");
			}

			listAch = new Dictionary<string, AchievementElement>();
			
			JsonData ps = JsonMapper.ToObject(JSONstr);
			AchievementElement element;
			
			// Each arrs entry needs name, androidID, iosID, imageName and a valueMax that parses
			// as an integer; a duplicate name makes Add throw.
			for(int i = 0; i < ps["arrs"].Count; i++)
			{
				element = new AchievementElement();
				
				element.name = ps["arrs"][i]["name"].ToString();
				element.androidID = ps["arrs"][i]["androidID"].ToString();
				element.iosID = ps["arrs"][i]["iosID"].ToString();
				element.isAchDone = false;
				
				if(element.name == "RunTheGamut")
				{
					element.valueCurrent = CombinationsCount;
				}
				else
				{
					element.valueCurrent = 0f;	
				}
				
				element.valueMax = int.Parse(ps["arrs"][i]["valueMax"].ToString());
				element.imageName = ps["arrs"][i]["imageName"].ToString();
				
				listAch.Add(element.name, element);
			}
			// Restored on every rebuild, so the last achievement shown survives restarts.
			lastAchievementID = PlayerPrefs.GetString("lastAchievementID");
		}
		
		public void checkForLastAchievements()
		{
			if (lastAchievementID != string.Empty)
			{
				UpdabeBtnAchievements(lastAchievementID);
			}
			else
			{
				GameObject.Find("btn_Achievements").transform.FindChild ("cont_ToTap").gameObject.SetActive(true);
				GameObject.Find("btn_Achievements").transform.FindChild ("cont_ToLast").gameObject.SetActive(false);
			}
		}
		
		public void UpdabeBtnAchievements(string achiev_ID)
		{
			// Reads from ProfileManager's current profile rather than from this instance.
			Dictionary<string, AchievementElement> listAchievements = ProfileManager.Instance.currentProfile().getAchievementsList();

			GameObject btnAchievement = GameObject.Find("btn_Achievements");
			
			int doneCount = ProfileManager.Instance.currentProfile().getDoneAchievementsCount();
			// Example: 3 done out of 12 shows 3/12.
			btnAchievement.transform.FindChild("txt_openAch").gameObject.GetComponent<UILabel>().text = doneCount.ToString()+"/"+listAchievements.Count;
			
			if(achiev_ID == string.Empty){return;}
			
			// With nothing done yet, the tap prompt replaces the last-achievement panel; a name
			// not in the list leaves the icon's sprite name empty.
			if(doneCount > 0)
			{
				GameObject lastAchCont = btnAchievement.transform.FindChild("cont_ToLast").gameObject;
				lastAchCont.SetActive(true);
				
				string imageName = string.Empty;
				
				foreach (KeyValuePair<string, AchievementElement> ach in listAchievements)
				{
					if(ach.Value.name == achiev_ID) 
					{
						imageName = ach.Value.imageName;
					}
				}
				
				
				lastAchCont.transform.FindChild("spr_iconOn").GetComponent<UISprite>().spriteName = imageName;
				lastAchCont.transform.FindChild("txt_descript").gameObject.GetComponent<UILabel>().text = TextManager.GetText(achiev_ID+"_descr");
				GameObject towTapCont = btnAchievement.transform.FindChild("cont_ToTap").gameObject;
				towTapCont.SetActive(false);
			}
			else
			{
				btnAchievement.transform.FindChild("cont_ToLast").gameObject.SetActive(false);
				btnAchievement.transform.FindChild("cont_ToTap").gameObject.SetActive(true);
			}
			
			lastAchievementID = achiev_ID;
			PlayerPrefs.SetString("lastAchievementID", achiev_ID);
			
			// The ID is stored and persisted, then reported as fully unlocked; an ID absent from
			// the list makes the indexer throw.
			Social.ReportProgress(listAchievements[lastAchievementID].androidID, 100.0f, onReportProgress);
		}

		private void onReportProgress(bool success)
		{
		}

		private void initStatsList(string statsJSON)
		{	
			JsonData ps = JsonMapper.ToObject(statsJSON);
			
			listStats = new Dictionary<string, float>();
			
			for(int i = 0; i < ps["arrs"].Count; i++)
			{
				float currentStatValue = 0;
				
				if(Application.isMobilePlatform)
				{
					// Each arrs entry is a stat ID string, used both as the dictionary key and as
					// the PlayerPrefs key; stats on other platforms start at 0.
					currentStatValue =  PlayerPrefs.GetFloat(ps["arrs"][i].ToString(), 0f);
				}
				
				listStats.Add(ps["arrs"][i].ToString(), currentStatValue);
			}
		}

		public void Save()
		{
			// Overwrites profile.json with the leaderboard table and the live achievement and stat
			// dictionaries, serialised as they are.
			StandaloneSavedData data = new StandaloneSavedData();
			data.PlayerName = this.name;

			data.Combinations = CollectedCombinations;
			data.LeaderboardData = Singleton<GameManager>.Instance.LeaderboardManager.LeaderboardTable;
			data.AchievementsData = listAch;
			
			data.StatsList = listStats;
			
			data.NeedShowTutorial = NeedShowTutorial;
			data.Music = Music;
			data.Sound = Sound;
			data.FullScreen = this.Fullscreen;
			System.IO.File.WriteAllText(SavedDataPath, JsonMapper.ToJson(data));
		}

		static string SavedDataPath { get { return System.IO.Path.Combine(Application.persistentDataPath, "profile.json"); } }
		
		public void Load()
		{
			// With nothing saved yet the settings are reset.
			StandaloneSavedData data = System.IO.File.Exists(SavedDataPath) ? JsonMapper.ToObject<StandaloneSavedData>(System.IO.File.ReadAllText(SavedDataPath)) : null;
			
			if (data == null)
			{
				UnityEngine.Debug.Log("Need to reset settings");
				
				NeedShowTutorial = true;

				this.Music = 0;
				this.Fullscreen = 0;
				
				return;
			}
			
			this.name = data.PlayerName;
			// The name is copied to ProfileManager's current profile, whose name the score lookup
			// below uses.
			ProfileManager.Instance.currentProfile().name = this.name;
			
			CollectedCombinations = data.Combinations;
			Singleton<GameManager>.Instance.LeaderboardManager.LeaderboardTable = data.LeaderboardData;
			
			// Going through the setter means a lower saved score cannot lower the current one,
			// while a higher one is reported everywhere.
			this.Score = Singleton<GameManager>.Instance.LeaderboardManager.GetScore(ProfileManager.Instance.currentProfile().name).Score;
			
			// Saved progress is merged only off mobile, and only for names that still exist in the
			// definitions.
			LoadAchievementsLocal(data.AchievementsData);
			
			if (data.StatsList == null)
			{
				// A file with no stats falls back to the definitions, with every value 0 off
				// mobile.
				initStatsList(GameObject.Find ("UI Root").GetComponent<mainMenuRoot>().statsJSONfile.text);
			}
			else
			{
				this.listStats = data.StatsList;
			}
			
			if (data.NeedShowTutorial == null)
			{
				this.NeedShowTutorial = true;
			}
			else
			{
				this.NeedShowTutorial = (bool)data.NeedShowTutorial;	
			}
			
			this.Music = data.Music;
			this.Sound = data.Sound;
			
			this.Fullscreen = data.FullScreen;
			
			data = null;
		}
		
		// Загружает ачивменты из сохранений, если не подключен GooglePlay
		public void LoadAchievementsLocal(Dictionary<string, AchievementElement> savedAch)
		{
			if(Application.isMobilePlatform || (savedAch == null))
			{
			}
			else
			{
				foreach (KeyValuePair<string, AchievementElement> ach in savedAch)
				{
					// Saved names missing from the definitions are skipped; only done state and
					// current value are taken, and the rest comes from the definitions.
					if(listAch.ContainsKey(ach.Key) == true)
					{
						AchievementElement ae = listAch[ach.Key];
						
						ae.isAchDone = savedAch[ach.Key].isAchDone;
						ae.valueCurrent = savedAch[ach.Key].valueCurrent;
						listAch[ach.Key] = ae;
					}
				}
			}
		}
	}
}
