/*
 * Picks a rival from the current profile's leaderboard and stores it in PlayerPrefs under
 * targetName, targetScore and targetRank. The isRevenge key records whether the rival was chosen
 * by score gap or named by the caller. Start waits frame by frame for leaderboard data and then
 * picks a target. InitVariables reads the stored keys back into the public fields. TargetDefeated
 * picks a new target once the profile's score passes the stored one.
 */
using UnityEngine;
using System.Collections;
using Profile;

public class NewTargetRevenge : MonoBehaviour {

	public string targetName;
	public int targetRank;
	public int targetScores;
	public bool isRevenge;

	IEnumerator Start () 
	{
		// On the phone the leaderboard arrives from Play Games some frames after sign-in.
		while(Profile.ProfileManager.Instance.currentProfile().getLeaderboardDataLocal(false) == null) yield return null;
		InitNewTarget();
	}

	public void InitVariables()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key. A stored isRevenge other than 0 or 1
		// leaves the field unchanged.
		if(PlayerPrefs.GetString("targetName") != null)
		{
			targetName = PlayerPrefs.GetString("targetName");
		}
		if(PlayerPrefs.GetString("targetRank") != null)
		{
			targetRank = PlayerPrefs.GetInt("targetRank");
		}
		if(PlayerPrefs.GetString("targetScore") != null)
		{
			targetScores = PlayerPrefs.GetInt("targetScore");
		}
		if(PlayerPrefs.GetString("isRevenge") != null)
		{
			if(PlayerPrefs.GetInt("isRevenge") == 1)
			{
				isRevenge = true;
			}
			else if(PlayerPrefs.GetInt("isRevenge") == 0)
			{
				isRevenge = false;
			}else return;
		}
	}

	public void InitNewTarget()
	{

		Debug.Log("initn target 7777777777");

		System.Collections.Generic.List<Profile.LeaderboardElement> leaderboardList = 
			Profile.ProfileManager.Instance.currentProfile().getLeaderboardDataLocal(false);
		
		bool isTargetFound = false;
		int scoreAhead;
		// If no row qualifies below, the target keys keep their previous values while isRevenge is
		// reset to 0.
		PlayerPrefs.SetInt("isRevenge", 0);
		isRevenge = false;
		
		
		// Only the first five entries of the list are considered.
		for(int i = 0; i < Mathf.Min(leaderboardList.Count, 5); ++i)
		{
			scoreAhead = (int)leaderboardList[i].scoreValue - Profile.ProfileManager.Instance.currentProfile().Score;
			
			// The gap must be strictly between 100 and 250, and the first match wins. For example,
			// with a profile score of 400, a 600 row (gap 200) is chosen and a 650 row (gap 250)
			// is not.
			if(isTargetFound == false && scoreAhead > 100 && scoreAhead < 250)
			{
				isTargetFound = true;
				
				PlayerPrefs.SetString("targetName", leaderboardList[i].UserNick);
				PlayerPrefs.SetInt("targetScore", (int)leaderboardList[i].scoreValue);
				PlayerPrefs.SetInt("targetRank", leaderboardList[i].scoreRank);
				
			}
		}
		
	}



	public void InitNewRevenge(string RevPlayerName)
	{
		PlayerPrefs.SetInt("isRevenge", 1);
		isRevenge = true;
		System.Collections.Generic.List<Profile.LeaderboardElement> leaderboardList = 
			Profile.ProfileManager.Instance.currentProfile().getLeaderboardDataLocal(false);
		
		// Matches the nick among the first five entries, and the last match is stored. If there is
		// no match, the old target keys remain even though isRevenge is now 1.
		for(int i = 0; i < Mathf.Min(leaderboardList.Count, 5); ++i)
		{
			if(leaderboardList[i].UserNick == RevPlayerName)
			{
				PlayerPrefs.SetString("targetName", leaderboardList[i].UserNick);
				PlayerPrefs.SetInt("targetScore", (int)leaderboardList[i].scoreValue);
				PlayerPrefs.SetInt("targetRank", leaderboardList[i].scoreRank);

			}
		}
	}

	public void TargetDefeated()
	{
		// The comparison is strict, so a score equal to the target keeps the current target.
		if(PlayerPrefs.GetInt("targetScore") < Profile.ProfileManager.Instance.currentProfile().Score)
		{
			InitNewTarget();
		}
		else return;
	}


}
