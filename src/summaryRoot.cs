/*
 * Runs the end-of-game summary screen. Start fits the UI camera to the screen and then calls
 * InitInterface, which works out an on-screen position A and an off-screen position B for each of
 * the four panels and parks the panels at B. ShowSummary and HideSummary slide the panels between
 * these positions one after another and fade spr_fader. SetScore raises the current profile's best
 * score when the new score beats it, then centres the score row and the best-score row inside
 * m_scoresCorridor.
 */
using System;
using System.Collections;
using UnityEngine;

using Profile;

public class summaryRoot : MonoBehaviour
{
	public UICamera cameraInt;
	
	public GameObject pnl_GameOver;		
	public GameObject pnl_Leaderboard;	
	public GameObject pnl_PlayAgain;		
	public GameObject pnl_RemoveAds;		
															
	public UILabel txt_Score;
	public UILabel txt_BestScore;

	public UILabel txt_ScoreT; // for positioning
	public UILabel txt_BestScoreT;
	public UILabel txt_NewBest;

	public GameObject spr_starTop;
	public GameObject spr_starBottom;

	public GameObject spr_fader;

	/// <summary>
	/// These are the on-screen targets set by InitInterface.
	/// </summary>
	Vector3 gameoverPosA;
	Vector3 leaderboardPosA;
	Vector3 playagainPosA;
	Vector3 removeadsPosA;
	
	/// <summary>
	/// Each B position is its A position shifted along x by slide: the game-over and play-again
	/// panels move one way, the leaderboard and remove-ads panels move the other.
	/// </summary>
	Vector3 gameoverPosB;
	Vector3 leaderboardPosB;
	Vector3 playagainPosB;
	Vector3 removeadsPosB;
	
	public GameObject btn_Leaderboards;
	
	public bool verticalInterface = false;
	/// <summary>
	/// x is the left edge and y the right edge of the band in which SetScore centres each row; the
	/// default band is 980 units wide.
	/// </summary>
	public Vector2 m_scoresCorridor = new Vector2(-490, 490);
	
	private void InitInterface()
	{
		float slide;
		// In the vertical layout slide is +1380, so the game-over panel waits at x 1380 and the
		// leaderboard at -1884. The horizontal layout uses -1380 and also turns the fader by -90
		// degrees.
		if (verticalInterface)
		{
			gameoverPosA = new Vector3(0,560,0);
			leaderboardPosA = new Vector3(-504, 375, 0);
			playagainPosA = new Vector3(0,-383,0);
			removeadsPosA = new Vector3(0,-650,0);
			slide = 1380;
		}
		else
		{
			spr_fader.transform.Rotate(new Vector3(0,0,-90));
			gameoverPosA = new Vector3(-496, 138, 0);
			leaderboardPosA = new Vector3(10, 405, 0);
			playagainPosA = new Vector3(-496, -216, 0);
			removeadsPosA = new Vector3(511, -293, 0);
			slide = -1380;
		}
		
		gameoverPosB = gameoverPosA;
		gameoverPosB.x += slide;
		leaderboardPosB = leaderboardPosA;
		leaderboardPosB.x += -slide;
		playagainPosB = playagainPosA;
		playagainPosB.x += slide;
		removeadsPosB = removeadsPosA;
		removeadsPosB.x += -slide;
		
		pnl_GameOver.transform.localPosition = gameoverPosB;
		pnl_Leaderboard.transform.localPosition = leaderboardPosB;
		pnl_PlayAgain.transform.localPosition = playagainPosB;
		pnl_RemoveAds.transform.localPosition = removeadsPosB;
	}
	
	// Use this for initialization
	void Start ()
	{
		// This is the reference canvas size: 1536 by 2400 in portrait, 2400 by 1536 in landscape.
		float flip_menu_width;
		float flip_menu_height;
		if (verticalInterface)
		{
			flip_menu_width = 1536;
			flip_menu_height = 2400;
		}
		else
		{
			flip_menu_width = 2400;
			flip_menu_height = 1536;
		}
		
		float view_height;
		float view_width;
		float device_aspect           = (float)Screen.width / (float)Screen.height;
		
		// A device wider than the canvas keeps the canvas width and loses height; otherwise it
		// keeps the canvas height. Example: a 1920x1080 landscape screen has aspect 1.778, which
		// is above 1.5625, so the view is 2400 by 1350.
		if (device_aspect > flip_menu_width / flip_menu_height)
		{
			view_width    = flip_menu_width;
			view_height   = flip_menu_width / device_aspect;
		}
		else
		{
			view_width    = flip_menu_height * device_aspect;
			view_height   = flip_menu_height;
		}
		
		// The scale and the orthographic size are both view_height / Screen.height, which is 1350
		// / 1080 = 1.25 in that example.
		cameraInt.transform.localScale = new Vector3(view_height / Screen.height, view_height / Screen.height, 1.0f);
		cameraInt.GetComponent<Camera>().aspect = view_width / view_height;
		cameraInt.GetComponent<Camera>().orthographicSize = view_height / Screen.height;
		
		// The panels are moved off screen here, before any ShowSummary call.
		InitInterface();
	}

	public void ShowSummary(float showSummaryTime)
	{
		// The leaderboard refresh is scheduled only while btn_Leaderboards is null. It fires after
		// showSummaryTime, and UpdateLeaderboardDataInt runs one second later and sets the field
		// to null.
		if (btn_Leaderboards == null)
		{
			Invoke("UpdateLeaderboardData", showSummaryTime);
			if (Application.internetReachability != NetworkReachability.NotReachable)
			{
			}
		}
		
		StartCoroutine(WaitAndShowSummary());
		// The fader's alpha tween plays in reverse while the panels slide in.
		spr_fader.GetComponent<TweenAlpha>().PlayReverse();
	}
	
	public void SaveSummary(float showSummaryTime)
	{
		// Schedules the same refresh and fade as ShowSummary, but without the null check and
		// without moving the panels.
		Invoke("UpdateLeaderboardData", showSummaryTime);
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
		}
		
		spr_fader.GetComponent<TweenAlpha>().PlayReverse();
	}
	
	private void UpdateLeaderboardData()
	{
		Invoke("UpdateLeaderboardDataInt", 1);
	}																						
	
	private void UpdateLeaderboardDataInt()
	{	
		Debug.Log ("UpdateLeaderboardDataInt()");
		btn_Leaderboards = null;
	}
	
	public IEnumerator WaitAndShowSummary()
	{
		float atime = 0.15f;
		float dtime = 0.05f;
		
		// The panels are reset to B so that every showing starts from off screen.
		pnl_GameOver.transform.localPosition = gameoverPosB;
		pnl_Leaderboard.transform.localPosition = leaderboardPosB;
		pnl_PlayAgain.transform.localPosition = playagainPosB;
		pnl_RemoveAds.transform.localPosition = removeadsPosB;
		
		// Each x tween lasts 0.15 s and starts 0.05 s after the one before, so the four panels
		// land at 0.15, 0.20, 0.25 and 0.30 s. Only x is animated.
		LeanTween.moveLocalX(pnl_GameOver, gameoverPosA.x, atime);
		yield return new WaitForSeconds(dtime);
		LeanTween.moveLocalX(pnl_Leaderboard, leaderboardPosA.x, atime);
		yield return new WaitForSeconds(dtime);
		LeanTween.moveLocalX(pnl_PlayAgain, playagainPosA.x, atime);
		yield return new WaitForSeconds(dtime);
		LeanTween.moveLocalX(pnl_RemoveAds, removeadsPosA.x, atime);
	}
	
	public void HideSummary()
	{
		// tasks_cont is moved under UI Root before the slide-out starts and before this object
		// switches itself off.
		GameObject.Find("tasks_cont").transform.parent = GameObject.Find("UI Root").transform;
		StartCoroutine(WaitAndHideSummary());
		spr_fader.GetComponent<TweenAlpha>().PlayForward();
		
	}	
	
	public IEnumerator WaitAndHideSummary()
	{
		float atime = 0.15f;
		float dtime = 0.05f;
		
		LeanTween.moveLocalX(pnl_GameOver, gameoverPosB.x, atime);
		yield return new WaitForSeconds(dtime);
		LeanTween.moveLocalX(pnl_Leaderboard, leaderboardPosB.x, atime);
		yield return new WaitForSeconds(dtime);
		LeanTween.moveLocalX(pnl_PlayAgain, playagainPosB.x, atime);
		yield return new WaitForSeconds(dtime);
		LeanTween.moveLocalX(pnl_RemoveAds, removeadsPosB.x, atime);
		
		// The last slide starts at 0.15 s, so waiting another 0.15 s means the object is
		// deactivated at 0.30 s, when that slide ends.
		yield return new WaitForSeconds(atime);
		this.gameObject.SetActive(false);
	}
	
	public void OnMenuClick()
	{
		HideSummary();
		// The quit is requested right away, while the panels are still sliding out.
		GameObject.Find("btn_Option").GetComponent<ingameOption>().QuitGame();
	}
	
	public void OnShareClick()
	{
		
	}
	
	public void OnPlayAgainClick()
	{
		HideSummary();
		// The show-ads event is raised before the minigame on the object tagged GameCamera is
		// reset.
		Singleton<GameManager>.Instance.EventManager.CallOnShowAdsEvent(new EventData("OnShowAdsEvent"));
		GameObject.FindWithTag("GameCamera").GetComponent<MinigameBase>().ResetMinigame();
	}
	
	public void OnRemoveAdsClick()
	{
		
	}
	
	public void SetScore(int score)
	{
		Boolean newBest = false;
		// Off mobile, newBest compares the score with the leaderboard manager's best score. On
		// mobile, any score above the profile's best counts as new.
		if (!Application.isMobilePlatform)
		{
			newBest = (score > Singleton<GameManager>.Instance.LeaderboardManager.BestScore());
		}
		
		txt_Score.text = score.ToString();
		
		long bestScore = ProfileManager.Instance.currentProfile().Score;
		// A score equal to the stored best changes nothing. FBScore is raised only if it is also
		// below the score.
		if (bestScore < score)
		{
			ProfileManager.Instance.currentProfile().Score = score;
			if (ProfileManager.Instance.currentProfile().FBScore < score)
			{
				ProfileManager.Instance.currentProfile().FBScore = score;
			}
			
			txt_BestScore.text = score.ToString();
			if (Application.isMobilePlatform)
			{
				txt_NewBest.gameObject.SetActive(true);
			}
			else
			{
				txt_NewBest.gameObject.SetActive(newBest);
			}
		} else
		{
			txt_BestScore.text = bestScore.ToString();
			txt_NewBest.gameObject.SetActive(false);
		}
		
		// The star slot is the scaled 117-unit sprite plus 10 units of padding on each side, so a
		// scale of 1 gives 137.
		float starTopWidth = 117 * spr_starTop.transform.localScale.x + 10 + 10;
		float scoreWidth = txt_ScoreT.width;
		float scoreValueWidth = txt_Score.width;
		float scoreinTotalWidth = scoreWidth + starTopWidth + scoreValueWidth;
		// The row is centred in the corridor. Example: with the default width of 980 and a row 500
		// wide, the offset is 240 and the row starts at -250.
		float scoreLeftOffset = ((m_scoresCorridor.y - m_scoresCorridor.x) - scoreinTotalWidth) / 2f;
		float scoreLeft = m_scoresCorridor.x + scoreLeftOffset;
		
		Vector3 newPosition = txt_ScoreT.transform.localPosition;
		newPosition.x = scoreLeft;
		txt_ScoreT.transform.localPosition = newPosition;
		
		newPosition = spr_starTop.transform.localPosition;
		// The star sits at the middle of its slot, moved 10 units to the left.
		newPosition.x = scoreLeft + scoreWidth + starTopWidth / 2f - 10f;
		spr_starTop.transform.localPosition = newPosition;
		
		newPosition = txt_Score.transform.localPosition;
		newPosition.x = scoreLeft + scoreWidth + starTopWidth;
		txt_Score.transform.localPosition = newPosition;
		
		// This row uses 7 units of padding on each side instead of 10.
		float starBottomWidth = 117 * spr_starBottom.transform.localScale.x + 7 + 7;
		float bestScoreWidth = txt_BestScoreT.width;
		float bestScoreValueWidth = txt_BestScore.width;
		float bestScoreinTotalWidth = bestScoreWidth + starBottomWidth + bestScoreValueWidth;
		float bestScoreLeftOffset = ((m_scoresCorridor.y - m_scoresCorridor.x) - bestScoreinTotalWidth) / 2f;
		float bestScoreLeft = m_scoresCorridor.x + bestScoreLeftOffset;
		
		newPosition = txt_BestScoreT.transform.localPosition;
		newPosition.x = bestScoreLeft;
		txt_BestScoreT.transform.localPosition = newPosition;
		
		newPosition = spr_starBottom.transform.localPosition;
		newPosition.x = bestScoreLeft + bestScoreWidth + starBottomWidth / 2f - 7f;
		spr_starBottom.transform.localPosition = newPosition;
		
		newPosition = txt_BestScore.transform.localPosition;
		newPosition.x = bestScoreLeft + bestScoreWidth + starBottomWidth;
		txt_BestScore.transform.localPosition = newPosition;
		
		// The new-best label is placed 50 units per score digit plus 10 to the right of the score
		// label. For example, a 3-digit score puts it 160 units to the right.
		txt_NewBest.transform.localPosition = txt_Score.transform.localPosition + new Vector3(txt_Score.text.Length * 50 + 10 , 0, 0);
	}
}
