/*
 * Runs one card minigame on top of MinigameBase. Start checks the sound clips, finds the option
 * button and the summary root, then defers setup by one frame to build the task bar and hand play
 * to CardManager. Losing records stats through OnStat, plays the lose animation and calls HideAll
 * later. ResetMinigame reactivates the card and task containers, restarts CardManager and calls
 * ShowAll. tasks_cont is created in startGame and reused by ResetMinigame, so a reset must come
 * after that coroutine has run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MinigameScript : MinigameBase {

    /// <summary>
    /// The task bar built in startGame stays null until that coroutine has run past its first
    /// yield.
    /// </summary>
    GameObject tasks_cont;

	public GameObject summaryRoot { get { return m_summaryRoot.transform.gameObject; } }

	// Music
	public AudioClip startDrag;
	public AudioClip stopDrag;
	public AudioClip flipCard;
	public AudioClip Hand;
	public AudioClip Quota;
	public AudioClip CardsBottom;

    private float showSummaryTime;
    
    void Start() 
    {
        // Every clip must be assigned, including the option and click sounds declared in the base
        // class. Otherwise the component throws here and none of the setup below runs.
        if (Quota == null || Hand == null || flipCard == null || stopDrag == null ||
		    startDrag == null || CardsBottom == null || SoundShowOption == null ||
		    SoundHideOption == null || soundClick == null) {
			throw new System.NotImplementedException ("NO music in MinigameScript Attached.");
		}

        m_textMaxWidth = 5;
        PrepareCamera();
		m_uiScript = GameObject.Find("btn_Option").GetComponent<ingameOption>();
		m_summaryRoot = GameObject.Find ("SummaryRoot").GetComponent<summaryRoot> ();
        // The coroutine yields at once, so MakeSummaryPanel below runs before StartBase and before
        // the task bar exists.
        StartCoroutine(startGame());

        MakeSummaryPanel();
    }

    IEnumerator startGame() 
    {
        // Defers StartBase and the task bar until the end of the first frame.
        yield return new WaitForEndOfFrame();

        StartBase();
        
        tasks_cont = new GameObject();
        tasks_cont.name = "tasks_cont";
        tasks_cont.transform.parent = GameObject.Find("UI Root").transform;
        tasks_cont.transform.localPosition = new Vector2(0, 500);
        tasks_cont.layer = 8;
        UIWidget widget = tasks_cont.AddComponent<UIWidget>();
        widget.depth = 3;
        TaskContainerManager tcm = tasks_cont.AddComponent<TaskContainerManager>();
        // The collider must be added before tcm.init() is called, because init reads its 1200-unit
        // width to lay out the tasks.
        BoxCollider2D bc2 = tasks_cont.AddComponent<BoxCollider2D>();
        bc2.size = new Vector2(1200, 120);
        tcm.init();
        
        CardManager.Instance.initGame(this);
        CardManager.Instance.restart(true);
    }

    public override void ResetMinigame() 
    {
        base.ResetMinigame();

        GameObject.Find("GamePrefab").transform.FindChild("cards_cont").gameObject.SetActive(true);


        tasks_cont.SetActive(true);
        CardManager.Instance.restart(true);
        GameObject.Find("GamePrefab").transform.FindChild("cards_cont").gameObject.SetActive(true);

        tasks_cont.SetActive(true);

        // The state returns to Normal before ShowAll fires half a second later.
        m_state = MG_State.Normal;

        Invoke("ShowAll", 0.5f);
    }

    public bool UpdateAchievement(string id, int value, int delayIndex)
    {
        return base.UpdateAchievement(id, value,delayIndex);
    }

    public void SetMultiplier(int multi, bool blink) 
    {
        base.SetMultiplier(multi, blink);
    }

	/// <summary>
	/// Defers the lose sequence by 0.1 seconds.
	/// </summary>
	public void Loose() {
		StartCoroutine (WaitAndLoose(0.1f));
	}

	public void SetPoints(long points) {
		base.SetPoints (points);
	}

	IEnumerator WaitAndLoose(float adelay) {
		yield return new WaitForSeconds (adelay);
		LooseInt ();
	}

	void LooseInt() {
		// Both delays are 3.5 seconds, so the lose animation and the HideAll call share one
		// timeline.
		showSummaryTime = 3.5f;
		float hideTime = 3.5f;

		OnStat(ETM_Stats.TotalGames,	1);	
		OnStat(ETM_Stats.BestScore,	CardManager.Instance.scores);
		OnStat(ETM_Stats.HighestMulti,	CardManager.Instance.multiplier);
		// HideAll calls ShowFront, and ShowAll in turn calls HideFront; the names stand as
		// written.
		Invoke("HideAll", hideTime);

		PlayLooseAnim(showSummaryTime);
	}

    void ShowAll() {
        HideFront(0.5f);
    }

    void HideAll() {
        ShowFront(0.5f);
    }

	public void OnStat(ETM_Stats atype, float value) {
		switch (atype)
		{
		case ETM_Stats.TotalGames:
			// Adds 1 on each call, whatever value is passed.
			ComulateStats("PK_TotalGames", 1f);
			break;
		case ETM_Stats.HighestMulti:
			MaximizeStats("PK_HighestMulti", value);
			break;
		case ETM_Stats.BestScore:
			MaximizeStats("PK_BestScore", value);
			break;
		// HighestRank and Takedowns are accepted but record nothing.
		case ETM_Stats.HighestRank:
			break;
		case ETM_Stats.Takedowns:
			break;

		case ETM_Stats.Hands_made:
			// Like TotalGames, this ignores value and adds 1.
			ComulateStats("PK_HandsMade",1f);
			break;
		case ETM_Stats.Most_hands_in_a_game:
			MaximizeStats("PK_MostHandsInGame", value);
			break;
		case ETM_Stats.Highest_hand_score:
			MaximizeStats("PK_HighestHandScore", value);
			break;
		}
    }

	// Music
	public void PlaySoundQuota() {
		PlaySound (Quota);
	}

	public void PlaySoundHand() {
		PlaySound (Hand);
	}

	public void PlaySoundFlipCard() {
		PlaySound (flipCard);
	}

	public void PlaySoundStopDrag() {
		PlaySound (stopDrag);
	}
	public void PlaySoundStartDrag() {
		PlaySound (startDrag);
	}
	
	public void PlaySoundCardsBottom() {
		PlaySound (CardsBottom);
	}

	public void WaitAndShowPopup(string objPath, Vector3 startPos , float adelay, float destroyDelay, string atext) {
		StartCoroutine (WaitAndShowPopup (startPos, adelay, atext));
	}
}
