/*
 * Deals and scores a poker-hand solitaire. A shuffled 52-card deck is laid out as card objects in
 * seven columns, plus seven nearly invisible empty slots, all under cards_cont. During a drag,
 * isAnyIntersection picks the target stack; when target and dragged stacks total five cards,
 * readyFiveCards reads their suits and values and getCombinations keeps only the best poker hand,
 * scoring it times the multiplier, which rises the first time each hand type above a pair appears
 * in a game. initGame must run before any hand is scored, since it stores the MinigameScript that
 * stats, popups and the loss call go through.
 */
using UnityEngine;

public class CardManager
{
	/// <summary>
	/// Largest checkIntersection distance that isAnyIntersection still accepts as a drop target,
	/// for real cards and empty slots alike.
	/// </summary>
	private const float MIN_DISTANCE_TO_CARD	= 1.5f;
	/// <summary>
	/// Horizontal spacing between the seven columns; YShiftLock is the vertical step between cards
	/// of one column at deal time.
	/// </summary>
	public const float	XShift				= 2.528f;
	public const float	YShiftLock			= 0.1f;
	public const float	YShift				= 0.75f;	
	public const float 	XShiftBottom 		= 2.025f;
	public const float 	YShiftBottom 		= 0.5f;	
	public const float 	baseXPosBottomStart	= -10.37372f;
	public const float 	baseYPosBottom 		= -6.788455f;
	
	/// <summary>
	/// Position of the top card of column 0; column c sits c*XShift to the right of it.
	/// </summary>
	public float baseposX = -8.831042f;
	public float baseposY = -0.3388422f;

	public static bool animationEnding = false;

	public float lastHandPosX { get; set; }

	public float lastHandPosY { get; set; }

	public GameObject panelRight = null;
	public GameObject panelLeft = null;

	/// <summary>
	/// All 52 dealt cards in deal order; the hit test, the loss checks and hand reading scan this
	/// array, and restart rebuilds it.
	/// </summary>
	private GameObject[] cardsArr = null;
	/// <summary>
	/// Seven nearly transparent slots, one per column, which catch drops when no real card is in
	/// range.
	/// </summary>
	private GameObject[] emptyCardsArr = null;

	/// <summary>
	/// Hands scored in the current game, reported as a stat after every five-card stack; restart
	/// zeroes it, initGame does not.
	/// </summary>
	private int Most_hands_in_a_game = 0;

	/// <summary>
	/// Entry i (i from 1) turns true the first time hand type i is scored in a game, using
	/// getCombinations' indices; entry 0 is never set.
	/// </summary>
	private bool[] diff_hands_in_one_game; // for variable multiplier
	
	/// <summary>
	/// A true entry makes getCombinations treat that hand type as present in every evaluated stack.
	/// </summary>
	public bool[] debugCombinArr = new bool[10];
	
	public float baseXPosBottom { get; set; }
	
	/// <summary>
	/// Cards not yet used by completed stacks; restart sets 52 and each stack takes 5, so after
	/// eight stacks it is 12 and the loss check starts. Until restart runs it is 0.
	/// </summary>
	private int countCardsInStack = 0;
	/// <summary>
	/// Full-house streak state kept by isAnyFullHouse across calls.
	/// </summary>
	private bool lastFullHouse = false;
	private int lastFullHouseCount = 0;

	private int varietyCount = 0;

	/// <summary>
	/// Length of the current run of hands that each introduced a new hand type; the setter awards
	/// Variety when the run reaches exactly 4.
	/// </summary>
	private int VarietyCount
	{
		get { return varietyCount; }
		set 
		{ 
			varietyCount = value;

			if(varietyCount == 4)
				GameObject.Find("Main Camera").transform.GetComponent<MinigameScript>().UpdateAchievement("Variety", 1, 1);
		}
	}
	
	/// <summary>
	/// Column and row of the card FlipVisibleCard turns over; a negative row means nothing to flip.
	/// </summary>
	public static int NeedFlipRow { get; set; }
	public static int NeedFlipCol { get; set; }
	
	
	public float scores = 0f;
	public float multiplier = 1f;
	
	private MinigameScript _minigameBase;

	#region Singlton methods
	private static CardManager _instance;
	/// <summary>
	/// Created on first access, and that constructor deals a full deck into the scene, so
	/// cards_cont must already exist by then.
	/// </summary>
	public static CardManager Instance 
	{
		get 
		{
			if(CardManager._instance == null) 
				CardManager._instance = new CardManager();
			return CardManager._instance;
		}
	}
	#endregion
	
	/// <summary>
	/// Card codes are shuffled in place before initCards turns them into objects, so the layout
	/// follows the shuffled order.
	/// </summary>
	public CardManager()
	{
		TextManager.LoadLanguage("en");
		animationEnding = false;

		string[] listCards = createListAllCardsStr();
			
		resortCards(listCards);
			
		initCards(listCards);

		baseXPosBottom = CardManager.baseXPosBottomStart;

		for(int i = 0; i < debugCombinArr.Length; i++)
		{
			debugCombinArr[i] = false;
		}
		
		lastFullHouse = false;
		lastFullHouseCount = 0;
		VarietyCount = 0;
	}
	
	/// <summary>
	/// Stores the MinigameScript that later receives stats, popups and Loose, and resets the
	/// multiplier and the hand-type record; score, cards and counters are left to restart.
	/// </summary>
	public void initGame(MinigameScript minigameBase)
	{
		_minigameBase = minigameBase;

		multiplier = 1f;

		diff_hands_in_one_game = new bool[10];
		for(int i = 0; i < 10; i++)
		{
			diff_hands_in_one_game[i] = false;
		}

		getNewLevelHandsTask(multiplier);

		updateTasksNumbers();

		MinigameBase.m_state = MinigameBase.MG_State.Normal;
	}
	
	/// <summary>
	/// Returns 52 codes, a suit letter x, c, p or b followed by a rank: 2 to 10 as digits and j, q,
	/// k, a for 11 to 14, e.g. x2, c10, bq. Order is suit-major, 13 per suit.
	/// </summary>
	private static string[] createListAllCardsStr()
	{
		string mast = string.Empty;
		string value = string.Empty;
		
		string[] result = new string[4*13];
		
		int k = 0;
		
		for(int i = 0; i < 4; i++)
		{
			switch(i)
			{
			case 0: mast = "x"; break;
			case 1: mast = "c"; break;
			case 2: mast = "p"; break;
			case 3: mast = "b"; break;
			}
			
			for(int j = 2; j < 2 + 13; j++)
			{
				if(j <= 10)
				{
					value = j.ToString();
				}
				else
				{
					switch(j)
					{
					case 11: value = "j"; break;
					case 12: value = "q"; break;
					case 13: value = "k"; break;
					case 14: value = "a"; break;
					}
				}
				
				result[k] = mast + value;
				k++;
			}
		}
		
		return result;
	}
	
	/// <summary>
	/// Sends the current per-game hand-type record to the task container.
	/// </summary>
	private void getNewLevelHandsTask(float multiplier)
	{
		GameObject.Find("tasks_cont").GetComponent<TaskContainerManager>().setTasksList(diff_hands_in_one_game);
	}
	
	/// <summary>
	/// Maps a level to a band ten wide: level 2 gives 25 as the low limit and 35 as the high one.
	/// </summary>
	private int chekLimitMultiplier(int multiplier, bool lowLimit)
	{
		if(lowLimit)
			return 5 + multiplier*10;
		else
			return 15 + multiplier*10;
	}
	
	/// <summary>
	/// Looks the card up by the column-then-row name set in initCards, e.g. column 3 row 2 is 32.
	/// </summary>
	public void FlipVisibleCard(bool needFlipVisible = true)
	{
		if(NeedFlipRow >= 0)
		{
			GameObject.Find(NeedFlipCol.ToString() + NeedFlipRow.ToString()).GetComponent<CardScript>().flipToVisible(needFlipVisible);
		}
	}
	
	/// <summary>
	/// Destroys all card and slot objects, deals a fresh shuffled deck, resets score, multiplier,
	/// stats, Variety run and hand-type record, and pushes the zeroed values to the MinigameScript
	/// on Main Camera. It leaves MinigameBase.m_state and the stored MinigameScript unchanged, and
	/// ends by hiding the card and task containers.
	/// </summary>
	public void restart(bool needNullScores = true)
	{		
		panelRight = GameObject.Find("pnl_Right");
		panelLeft = GameObject.Find("pnl_Left");			
		
		countCardsInStack = 52;
		
		baseXPosBottom = CardManager.baseXPosBottomStart;
		
		if(cardsArr != null)
		{
			for(int i = 0; i < cardsArr.Length; i++)
			{				
				GameObject.Destroy(cardsArr[i].gameObject);
			}
			cardsArr = null;
		}
		
		if(emptyCardsArr != null)
		{
			for(int i = 0; i < emptyCardsArr.Length; i++)
			{				
				GameObject.Destroy(emptyCardsArr[i].gameObject);
			}
			emptyCardsArr = null;
		}
		
		string[] listCards = createListAllCardsStr();		
		resortCards(listCards);			
		initCards(listCards);

		
		scores = 0f;
		multiplier = 1f;

		GameObject.Find("Main Camera").GetComponent<MinigameScript>().SetMultiplier(1, false);
		GameObject.Find("Main Camera").GetComponent<MinigameScript>().SetPoints(0);
		GameObject.Find("Main Camera").GetComponent<MinigameScript>().SetBestPoints(Profile.ProfileManager.Instance.currentProfile().Score);
		
		Most_hands_in_a_game = 0;
		VarietyCount = 0;

		diff_hands_in_one_game = new bool[10];			
		for(int i = 0; i < 10; i++)
		{
			diff_hands_in_one_game[i] = false;
		}		
		
		getNewLevelHandsTask(multiplier);
		
		GameObject.Find("GamePrefab").transform.FindChild("cards_cont").gameObject.SetActive(false);
		GameObject.Find("tasks_cont").gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Shuffles in place with 250 swaps; Random.Range's int overload returns 0 to 51 here, and a
	/// swap whose two indices match leaves the order unchanged.
	/// </summary>
	private void resortCards(string[] listCards)
	{		
		int i1 = 0;
		int i2 = 0;
		string temp = string.Empty;
		
		for(int j = 0; j < 250; j++)
		{
			i1 = Mathf.RoundToInt((float)Random.Range(0, 52));
			i2 = Mathf.RoundToInt((float)Random.Range(0, 52));
			
			temp = listCards[i1];
			listCards[i1] = listCards[i2];
			listCards[i2] = temp;
		}
	}
	
	/// <summary>
	/// Clones one card per code from a temporary prefab copy, then seven empty slots, and destroys
	/// the copy once all 59 objects exist.
	/// </summary>
	private void initCards(string[] listCards)
	{
		GameObject cardPrefab = (GameObject)GameObject.Instantiate(Resources.Load(@"Prefabs/Card"));
		cardsArr = new GameObject[52];

		int count = 0;
		int cols = 0;
		int tempCols = 0;

		GameObject cont = GameObject.Find("cards_cont"); 		

		for(int i = 0; i < listCards.Length; i++)
		{			
			tempCols = cols;
			// Deal index to column: 0–5, 6–11, 12–17, 18–24, 25–32, 33–41, 42–51, giving columns
			// of 6, 6, 6, 7, 8, 9 and 10 cards.
			if (i < 6   ) cols=0;if( 6 <= i  && i < 12 ) cols=1;	
			if (12 <= i && i < 18) cols=2;if(18 <= i  && i < 25) cols=3;
			if(25<= i && i < 33) cols=4;if( 33 <= i && i < 42) cols=5;
			if(42 <= i) cols=6;
			
			// The row count restarts with each new column, so index 20 is row 2 of column 3, after
			// rows 0 and 1 at indices 18 and 19.
			if(tempCols != cols) count = 0;
			
			GameObject item = (GameObject)GameObject.Instantiate(cardPrefab);
			// z falls by 0.01 per deal index, so every card gets its own depth, from 0 down to
			// -0.51.
			item.transform.localPosition = new Vector3(baseposX + cols*XShift,  baseposY - count * YShiftLock,-i*0.01f );
			item.name = cols.ToString() + count.ToString();
			item.transform.parent = cont.transform;
			
			CardScript cardScript = item.transform.GetComponent<CardScript>();			
			string value;
			// The suit is the first character and the rank the rest; only the 10s have three
			// characters.
			if(listCards[i].ToCharArray().Length == 2)
				value = listCards[i].ToCharArray()[1].ToString();
			else
				value = listCards[i].ToCharArray()[1].ToString() + listCards[i].ToCharArray()[2].ToString();
			// These indices are the last card dealt into each column; only they get true as the
			// third init argument.
			if(i ==  5 || 
			   i == 11 || 
			   i == 17 || 
			   i == 24 || 
			   i == 32 || 
			   i == 41 || 
			   i == 51)
				cardScript.init(listCards[i].ToCharArray()[0].ToString(), value, true, cols, count, false);						
			else			
				cardScript.init(listCards[i].ToCharArray()[0].ToString(), value, false, cols, count, false);			
			
			count++;
			CardScript.Zcurrent = -i*0.01f;
			cardsArr[i] = item;
		}
		
		int nonExistCardsCount = 7;
		emptyCardsArr = new GameObject[nonExistCardsCount];
		
		for(int i = 0; i < nonExistCardsCount; i++)
		{
			GameObject item = (GameObject)GameObject.Instantiate(cardPrefab);
			// Slots sit at row 0 of each column at z 0.07, deeper than any dealt card; alpha 0.01
			// on the back keeps them all but invisible.
			item.transform.localPosition = new Vector3(baseposX + i*XShift, baseposY, 0.07f);
			item.transform.FindChild("back").GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.01f);
			item.name = "empty Card " + i.ToString();
			item.transform.parent = cont.transform;
			
			CardScript cardScript = item.transform.GetComponent<CardScript>();			
			cardScript.init(string.Empty, string.Empty, false, i, 0, true);
			
			CardScript.Zcurrent -= 0.01f;
			emptyCardsArr[i] = item;
		}
		
		GameObject.Destroy(cardPrefab);
	}
	
	/// <summary>
	/// Runs when a drop completes a five-card stack: reads the five cards from both stacks, scores
	/// the best hand, updates stats, the multiplier and the Variety run, and may end the game.
	/// </summary>
	public void readyFiveCards(CardScript cardScript, CardScript parentCardScript)
	{
		countCardsInStack = countCardsInStack - 5;
		
		cardScript.readyFiveCards = true;
		
		Vector2[] cArr =  getCardsFiveFromCScript(cardScript, parentCardScript);
		bool[] combinationArr = getCombinations(cArr);
		
		updateAndCheckForUpperMultiplier(combinationArr);
		
		updateStats(combinationArr);
		
		// A hand that adds a new hand type extends the Variety run; any other stack, even one with
		// no hand, resets it.
		if(checkIncreasingMultiplier(combinationArr))
			VarietyCount++;
		else
			VarietyCount = 0;
		
		// The m_state test makes Loose fire once even if later stacks also qualify.
		if(countCardsInStack <= 12 && checkForLoose() && MinigameBase.m_state != MinigameBase.MG_State.Loose)
		{
			MinigameBase.m_state = MinigameBase.MG_State.Loose;
			_minigameBase.Loose();
		}
	}
	
	/// <summary>
	/// getCombinations leaves at most one true entry, so each stack adds at most one to both
	/// counters.
	/// </summary>
	private void updateStats(bool[] combinationArr)
	{
		for(int i = 0; i < combinationArr.Length; i++)
		{
			if(combinationArr[i])
			{
				Most_hands_in_a_game++;
				_minigameBase.OnStat(ETM_Stats.Hands_made, 1f);
			}
		}
		
		_minigameBase.OnStat(ETM_Stats.Most_hands_in_a_game, Most_hands_in_a_game);
	}
	
	//первая волна проверки на проигрыш	
	private bool checkForLoose()
	{
		// The result rests on how many cards have isOnBoad set: 7 left gives true, 8 gives false.
		float countOnBoard = 0f;
		
		System.Collections.Generic.List<Vector2> cardListOnBoard = new System.Collections.Generic.List<Vector2>();
		int mastInDig = -1;
		for(int i = 0; i < cardsArr.Length; i++)
		{
			if(cardsArr[i].GetComponent<CardScript>().isOnBoad)
			{				
				switch(cardsArr[i].GetComponent<CardScript>().mast)
				{
				case "x": mastInDig = 0; break;
				case "c": mastInDig = 1; break;
				case "p": mastInDig = 2; break;
				case "b": mastInDig = 3; break;
				default: Debug.LogError("cardScript. mast is wrong"); break;
				}					
				cardListOnBoard.Add(new Vector2(mastInDig, cardsArr[i].GetComponent<CardScript>().value));
				countOnBoard++;
			}
		}
		
		if(countOnBoard <= 7.0f)
	        return true;
	    return false;
	}
	
	public void checkNoMoves()
	{
		if(checkNoMovesInt() && MinigameBase.m_state != MinigameBase.MG_State.Loose)
		{
			MinigameBase.m_state = MinigameBase.MG_State.Loose;
			_minigameBase.Loose();
		}
	}
	
	public bool checkNoMovesInt()
	{
		//true - проигрыш, false - возможны ходы
		
		//если есть закрытые карты, то очевидно можно сходить
		for(int i = 0; i < cardsArr.Length; i++)
		{
			if(cardsArr[i].GetComponent<CardScript>().isHide)
				return false;
		}
		
			
		// Each column is reduced to its largest incYShift, the value isAnyIntersection adds to the
		// dragged count when testing against five.
		int[] fixedCardInStacks = getListFixedCardsInStacks();
		
		// Two columns at height 1 can always be combined, so that alone means a move exists.
		int countOneFixed = 0;
		for(int i = 0; i < 7; i++)
		{
			if(fixedCardInStacks[i] == 1)
				countOneFixed++;
		}
		if(countOneFixed > 1)
			return false;
			
		
		// With one height-1 column, a move exists only if some column is at height 2 or 4; heights
		// 1, 3, 3 give a loss.
		if(countOneFixed == 1)
		{
			for(int i = 0; i < 7; i++)
			{
				if(fixedCardInStacks[i] == 2 || fixedCardInStacks[i] == 4)
					return false;
			}
				
			return true;
		}
				
		// Otherwise a height-2 column still pairs with any other column not at 0, 2 or 4: heights
		// 3 and 2 leave a move, heights 2, 4, 2 are a loss.
		bool haveStackLen2 = false;
		for(int i = 0; i < 7; i++)
		{
			if(fixedCardInStacks[i] == 2)
			{
				haveStackLen2  = true;
				
				for(int j = 0; j < 7; j++)
				{
					if(j != i && fixedCardInStacks[j] != 4 && fixedCardInStacks[j] != 0 && fixedCardInStacks[j] != 2)
						return false;
				}
			}
		}	
		if(haveStackLen2)
			return true;
					
					
					
		// A height-3 or 4 column still has a move if another non-empty column fits with it within
		// five cards; heights 3, 3 make 6 and are a loss.
		bool haveStackLen34 = false;
		for(int i = 0; i < 7; i++)
		{
			if(fixedCardInStacks[i] == 3 || fixedCardInStacks[i] == 4)
			{
				haveStackLen34  = true;
				
				for(int j = 0; j < 7; j++)
				{
					if(j != i && fixedCardInStacks[j] != 0  &&  (fixedCardInStacks[i] + fixedCardInStacks[j] <= 5))
						return false;
				}
			}
		}	
		if(haveStackLen34)
			return true;
				
		
		// Reached only when every column is empty or above height 4, which is reported as a move
		// still existing.
		return false;
		
	}
	
	/// <summary>
	/// For each column, the largest incYShift among its on-board, non-empty cards by
	/// colForCalcLoose, or 0 if it has none.
	/// </summary>
	private int[] getListFixedCardsInStacks()
	{
		int[] result = new int[7];
		for(int j = 0; j < 7; j++)
			result[j] = 0;
		
		//индексами йделаем массив с колонками, чтобы найти можно ли вообще сходить
		for(int i = 0; i < 7; i++)
		{
			for(int j = 0; j < cardsArr.Length; j++)
			{
				CardScript cs = cardsArr[j].GetComponent<CardScript>();
				if(cs.colForCalcLoose == i && cs.emptyCard == false && cs.isOnBoad == true)
				{
					result[i] = Mathf.Max(cardsArr[j].GetComponent<CardScript>().incYShift, result[i]);					
				}
			}
		}
		return result;
	}
	
	/// <summary>
	/// Plays the quota sound once per true entry, then refreshes task numbers whether or not a hand
	/// was made.
	/// </summary>
	private void updateAndCheckForUpperMultiplier(bool[] combinationArr)
	{
		for(int i = 0; i < combinationArr.Length; i++)
		{
			if(combinationArr[i] == true)
			{
				GameObject.Find("Main Camera").GetComponent<MinigameScript>().PlaySoundQuota();
			}
		}
		
		updateTasksNumbers();
	}
	
	/// <summary>
	/// Marks the first hand type from index 1 up that this stack shows and the game has not yet
	/// seen, then raises the multiplier by one. The first straight of a game takes it from 1 to 2;
	/// a second straight changes nothing. With nine types above a pair and a start of 1, the
	/// multiplier reaches 10 only once all nine are seen.
	/// </summary>
	private bool checkIncreasingMultiplier(bool[] combinationArr)
	{
		bool foundNewHand = false;
		for(int i = 1; i < diff_hands_in_one_game.Length; i++)
		{
			if(diff_hands_in_one_game[i] == false && combinationArr[i] == true)
			{
				diff_hands_in_one_game[i] = true;
				foundNewHand = true;
				break;
			}
		}
		
		if(!foundNewHand)
			return false;
				
		multiplier++;
		
		if(multiplier >= 10f)
			GameObject.Find("Main Camera").transform.GetComponent<MinigameScript>().UpdateAchievement("Breaking", 1, 1);
		
		GameObject.Find("Main Camera").GetComponent<MinigameScript>().SetMultiplier(Mathf.RoundToInt(multiplier), true);
		getNewLevelHandsTask(multiplier);
		return true;
	}
	
	/// <summary>
	/// Builds a map from the localized names of seen hand types to 0, where hand index i uses key
	/// task_(i-1), e.g. index 3 uses task_2.
	/// </summary>
	private void updateTasksNumbers()
	{
		System.Collections.Generic.Dictionary<string, int> activeTasks = new System.Collections.Generic.Dictionary<string, int>();

		for(int i = 1; i < diff_hands_in_one_game.Length; i++)
		{
			if(diff_hands_in_one_game[i] == true)
				activeTasks.Add(TextManager.GetText("task_" + (i-1).ToString()), 0);
		}
		
		GameObject.Find("tasks_cont").GetComponent<TaskContainerManager>().setTasksNumbersList(activeTasks);
	}
		
	/// <summary>
	/// Writes the card's suit code (x 0, c 1, p 2, b 3) and value into the first slot still holding
	/// -1, then recurses into every non-null CardList entry after index 0. Once all five slots are
	/// filled, further cards are not stored.
	/// </summary>
	private void getCardsFiveFromCScriptArrayInt(ref CardScript cardScript, ref Vector2[] result)
	{	
		int mastInDig = -1;
		switch(cardScript.mast)
		{
		case "x": mastInDig = 0; break;
		case "c": mastInDig = 1; break;
		case "p": mastInDig = 2; break;
		case "b": mastInDig = 3; break;
		default: Debug.LogError("cardScript.mast is wrong"); break;
		}	
			
		for(int i = 0; i < result.Length; i++)
		{
			if(result[i].x == -1f)
			{
				result[i] = new Vector2(mastInDig, cardScript.value);
				break;
			}
		}
			
		for(int i = 1; i < cardScript.CardList.Length; i++)
		{
			if(cardScript.CardList[i] != null)
				getCardsFiveFromCScriptArrayInt(ref cardScript.CardList[i], ref result);
		}
	}
	
	/// <summary>
	/// Slots start at the -1 sentinel; the target stack fills them first, then the dragged stack.
	/// </summary>
	private Vector2[] getCardsFiveFromCScript(CardScript cardScript, CardScript parentCardScript)
	{				
		Vector2[] cards = new Vector2[5];
		for(int i = 0; i < 5; i++)
		{
			cards[i].x = -1f;
			cards[i].y = -1f;
		}
			
		getCardsFiveFromCScriptArrayInt(ref cardScript, ref cards);
		getCardsFiveFromCScriptArrayInt(ref parentCardScript, ref cards);
		
		return cards;
	}
	
	public void OnGUI()
	{
		if(GUI.Toggle(new Rect(10, 10,150,100),false, "2 pair"))
		{

		}
		
		if(GUI.Toggle(new Rect(10, 25,150,100),false, "3 of a kind"))
		{

		}
		
		if(GUI.Toggle(new Rect(10, 40,150,100),false, "straight"))
		{

		}
		
		if(GUI.Toggle(new Rect(10, 55,150,100),false, "flush"))
		{

		}		
		
		if(GUI.Toggle(new Rect(10, 70,150,100),false, "full house"))
		{

		}
		
		if(GUI.Toggle(new Rect(10, 85,150,100),false, "straight flush"))
		{

		}
		
		if(GUI.Toggle(new Rect(10, 100,150,100),false, "royal flush"))
		{

		}
		
	}
	
	/// <summary>
	/// Keeps only the highest-index hand found, from royal flush at 9 down to pair at 0, records it
	/// in the profile and scores it. The detectors share cArr, and isAnyStraight sorts any
	/// mixed-suit hand in place before the full-house and four-of-a-kind tests, which rely on
	/// sorted values, so their order matters.
	/// </summary>
	private bool[] getCombinations(Vector2[] cArr)
	{			
		bool[] result = new bool[10];
		
		// All ten detectors run before the best is chosen, so achievements they request still fire
		// when a higher hand wins.
		result[0] = isAnyOnePairs(cArr) || debugCombinArr[0];
		result[1] = isAnyTwoPairs(cArr) || debugCombinArr[1];
		result[2] = isAnyThreeOfKind(cArr) || debugCombinArr[2];
		result[3] = isAnyStraight(cArr) || debugCombinArr[3];
		result[4] = isAnyFlush(cArr) || debugCombinArr[4];
		result[5] = isAnyFullHouse(cArr) || debugCombinArr[5];
		result[6] = isAnyFourOfaKind(cArr) || debugCombinArr[6];
		result[7] = isAnyStraightFlush(cArr)  || debugCombinArr[7];		
		result[8] = isAnyRoyalStraight(cArr)  || debugCombinArr[8];
		result[9] = isAnyRoyalFlush(cArr)  || debugCombinArr[9];
		
		bool isBestIndex = false;
		int bestIndex = 0;
		isBestIndex = false;
		
		GameObject.Find("Main Camera").GetComponent<MinigameScript>().PlaySoundStartDrag();

		// Scanning from the top keeps the first true index and clears every entry; a full house
		// also passes three of a kind, two pairs and pair, yet only index 5 is set again.
		for(int i = result.Length - 1; i >= 0; i--)
		{
			if(result[i] == true && isBestIndex == false)
			{
				isBestIndex = true;
				bestIndex = i;
			}
			
			result[i] = false;
		}
		
		if(isBestIndex == true)
		{
			GameObject.Find("Main Camera").GetComponent<MinigameScript>().PlaySoundHand();

			switch(bestIndex)
			{
			// A pair, index 0, is never added to the profile's collected combinations.
			case 1: UpdateCollectedCombinations(Profile.CardCombinations.AnyTwoPairs); break;
			case 2: UpdateCollectedCombinations(Profile.CardCombinations.AnyThreeOfKind); break;
			case 3: UpdateCollectedCombinations(Profile.CardCombinations.AnyStraight); break;
			case 4: UpdateCollectedCombinations(Profile.CardCombinations.AnyFlush); break;
			case 5: UpdateCollectedCombinations(Profile.CardCombinations.AnyFullHouse); break;
			case 6: UpdateCollectedCombinations(Profile.CardCombinations.AnyFourOfaKind); break;
			case 7: UpdateCollectedCombinations(Profile.CardCombinations.AnyStraightFlush); break;
			case 8: UpdateCollectedCombinations(Profile.CardCombinations.AnyRoyalStraight); break;
			case 9: UpdateCollectedCombinations(Profile.CardCombinations.AnyRoyalFlush); break;
			}
			
			result[bestIndex] = true;
			
			// Starts at 1 plus each type already marked this game, which does not yet include this
			// stack; with five types marked it reaches 6 and Singularity is requested.
			int countAllCombin = 1;
			for(int i = 0; i < result.Length; i++)
			{
				if(diff_hands_in_one_game[i])
					countAllCombin++;
			}
			
			if(countAllCombin >= 6)
				GameObject.Find("Main Camera").transform.GetComponent<MinigameScript>().UpdateAchievement("Singularity", 1, 1);
		}
			
		
		for(int i = 0; i < result.Length; i++)
		{
			if(result[i] == true)
			{
				// Uses the multiplier from before this stack raises it, e.g. a flush at multiplier
				// 3 earns 30.
				float curScores = getScores(i);
				
				_minigameBase.WaitAndShowPopup("Prefabs/Common/CB_Popup_Prefab", new Vector3(lastHandPosX, lastHandPosY, -1.0f), 0f, 10f, 
				TextManager.GetText("popupCombin_" + i.ToString()) + " +" + curScores.ToString());
				
				scores += curScores;

				GameObject.Find("Main Camera").GetComponent<MinigameScript>().SetPoints(Mathf.RoundToInt(scores));
				
				_minigameBase.OnStat(ETM_Stats.Highest_hand_score, curScores);
				
				// Once passed, the total-score thresholds are requested again on every later hand.
				if(curScores >= 300f)
					GameObject.Find("Main Camera").transform.GetComponent<MinigameScript>().UpdateAchievement("HighRoller", 1, 1);
				
				if(scores >= 400f)
					GameObject.Find("Main Camera").transform.GetComponent<MinigameScript>().UpdateAchievement("CheckTheDeck", 1, 1);
				
				if(scores >= 500f)
					GameObject.Find("Main Camera").transform.GetComponent<MinigameScript>().UpdateAchievement("ChangeDealers", 1, 1);
				
				if(scores >= 600f)
					GameObject.Find("Main Camera").transform.GetComponent<MinigameScript>().UpdateAchievement("AlertSecurity", 1, 1);
				
			}
		}
		
		return result;
	}
	
	/// <summary>
	/// Base points per hand index; any index outside 0 to 9 throws.
	/// </summary>
	private float getScores(int i)
	{
		int score;
		
		switch(i)
		{
		case 0: score = 2; break;
		case 1: score = 5; break;
		case 2: score = 7; break;
		case 3: score = 10; break;
		case 4: score = 10; break;
		case 5: score = 12; break;
		case 6: score = 13; break;
		case 7: score = 15; break;
		case 8: score = 40; break;
		case 9: score = 40; break;
		default: throw new System.Exception("getScores wrong");
		}
		
		return score * multiplier;
	}
	
	//0 0 0 0 0
	private bool isAnyFourOfaKind(Vector2[] cArr)
	{		
		// Succeeds when the five values hold exactly two ranks and the first rank appears once or
		// four times among the first four cards: sorted 5 5 5 5 9 counts 4 and 5 9 9 9 9 counts 1,
		// while a full house counts 2 or 3 and fails.
		float[] ranks = new float[2];
		
		ranks[0] = cArr[0].y;
		int j = 0;
		for(int i = 0; i < cArr.Length; i++)
		{			
			if(ranks[j] != cArr[i].y)
			{
				j++;
				
				if(j > 1)
				{
					return false;
				}
				ranks[j] = cArr[i].y;	
			}
		}
			
		int countForSelect = 0;
		
		for(int i = 0; i < cArr.Length - 1; i++)
		{
			if(ranks[0] == cArr[i].y)
			{
				countForSelect++;
			}
		}
		
		if((countForSelect == 1) || (countForSelect == 4))
			return true;
		else
			return false;
		
	}
	
	//1 1 1 0 0
	//0 0 0 1 1
	private bool isAnyFullHouse(Vector2[] cArr)
	{
		// Before testing this hand, the counter grows if the previous evaluation found a full
		// house; at 5 TheHouseAlways is requested and the counter restarts. A hand without a full
		// house clears only the flag, not the counter.
		if(lastFullHouse)
			lastFullHouseCount++;
		
		if(lastFullHouseCount == 5)
		{
			lastFullHouseCount = 0;
			GameObject.Find("Main Camera").transform.GetComponent<MinigameScript>().UpdateAchievement("TheHouseAlways", 1, 1);
		}
		
		lastFullHouse = false;
		
		
		// Same two-rank test as isAnyFourOfaKind, but a count of 2 or 3 means a 2+3 split, e.g.
		// sorted 4 4 8 8 8 counts 2.
		float[] ranks = new float[2];
		
		ranks[0] = cArr[0].y;
		int j = 0;
		for(int i = 0; i < cArr.Length; i++)
		{			
			if(ranks[j] != cArr[i].y)
			{
				j++;
				
				if(j > 1)
				{
					return false;
				}
				ranks[j] = cArr[i].y;	
			}
		}
			
		int countForSelect = 0;
		
		for(int i = 0; i < cArr.Length - 1; i++)
		{
			if(ranks[0] == cArr[i].y)
			{
				countForSelect++;
			}
		}
		
		if((countForSelect == 2) || (countForSelect == 3))
		{
			lastFullHouse = true;
			
			return true;
		}
		else
			return false;
	}
	
	/// <summary>
	/// A mixed-suit run of values 10 to 14; single-suit runs are left to the royal flush test.
	/// </summary>
	private bool isAnyRoyalStraight(Vector2[] cArr)
	{
		float firstSuit = cArr[0].x;
		bool needRet = true;
		for(int j = 0; j < cArr.Length; j++)
		{
			if(firstSuit != cArr[j].x)
			{
				needRet = false;
				break;
			}
		}
		if(needRet == true)
			return false;
		
		
		System.Array.Sort(cArr, delegate (Vector2 x, Vector2 y) {
				return x.y.CompareTo(y.y);
			});

		// Values are compared as integers after the in-place sort, so an ace (14) can only end a
		// run and 14 2 3 4 5 fails.
		for(int i = 0; i < cArr.Length - 1; i++)
		{
			if(((int)cArr[i].y + 1) != (int)cArr[i+1].y)
				return false;
		}

		if(cArr[0].y == 10)
			return true;
		else
			return false;
	}
	
	/// <summary>
	/// Relies on isAnyStraightFlush having sorted cArr; since it calls that test again, every
	/// straight flush requests Giveit twice per evaluation.
	/// </summary>
	private bool isAnyRoyalFlush(Vector2[] cArr)
	{
		if(isAnyStraightFlush(cArr) && cArr[0].y == 10)
		{
			GameObject.Find("Main Camera").transform.GetComponent<MinigameScript>().UpdateAchievement("Royalty", 1, 1);
			return true;
		}
		return false;

	}
	
	/// <summary>
	/// Single-suit run of five consecutive values; sorts cArr in place.
	/// </summary>
	private bool isAnyStraightFlush(Vector2[] cArr)
	{
		float firstSuit = cArr[0].x;
		for(int j = 0; j < cArr.Length; j++)
		{
			if(firstSuit != cArr[j].x)
			{
				return false;
			}
		}
		
		System.Array.Sort(cArr, delegate (Vector2 x, Vector2 y) {
				return x.y.CompareTo(y.y);
			});

		for(int i = 0; i < cArr.Length - 1; i++)
		{
			if(((int)cArr[i].y + 1) != (int)cArr[i+1].y)
				return false;
		}
		
		GameObject.Find("Main Camera").transform.GetComponent<MinigameScript>().UpdateAchievement("Giveit", 1, 1);
		return true;
	}
	
	/// <summary>
	/// Mixed-suit run of five consecutive values; a single-suit run returns early so it is counted
	/// only as a straight flush.
	/// </summary>
	private bool isAnyStraight(Vector2[] cArr)
	{
		float firstSuit = cArr[0].x;
		bool needRet = true;
		for(int j = 0; j < cArr.Length; j++)
		{
			if(firstSuit != cArr[j].x)
			{
				needRet = false;
				break;
			}
		}
		if(needRet == true)
			return false;
		
		System.Array.Sort(cArr, delegate (Vector2 x, Vector2 y) {
				return x.y.CompareTo(y.y);
			});

		for(int i = 0; i < cArr.Length - 1; i++)
		{
			if(((int)cArr[i].y + 1) != (int)cArr[i+1].y)
				return false;
		}
		
		// Requests NoSuitLeft when all four suit codes appear in the run, e.g. suits 0 1 2 3 0.
		bool[] typeA = new bool[4];
		for(int i = 0; i < 4; i++)
			typeA[i] = false;
		
		for(int i = 0; i < cArr.Length; i++)
		{
			typeA[(int)cArr[i].x] = true;
		}
		
		bool needAchiev = true;
		for(int i = 0; i < 4; i++)
		{
			if(typeA[i] == false)
				needAchiev = false;
		}
		if(needAchiev == true)
			GameObject.Find("Main Camera").transform.GetComponent<MinigameScript>().UpdateAchievement("NoSuitLeft", 1, 1);
		
		
		return true;
	}
	
	/// <summary>
	/// A straight flush also passes here; getCombinations keeps the higher index.
	/// </summary>
	private bool isAnyFlush(Vector2[] cArr)
	{
		float firstSuit = cArr[0].x;
		for(int i = 0; i < cArr.Length; i++)
		{
			if(firstSuit != cArr[i].x)
			{
				return false;
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// Succeeds once any value from 2 to 14 reaches three cards; four of a kind and full houses
	/// pass too.
	/// </summary>
	private bool isAnyThreeOfKind(Vector2[] cArr)
	{		
		int c = 0;
		for(int value = 0; value < 13; value++)
		{
			c = 0;
			
			for(int i = 0; i < cArr.Length; i++)
			{
				
				if(cArr[i].y == value + 2)
				{
					c++;
					if(c >= 3)
						return true;
				}
			}
		}

		return false;
	}
	
	/// <summary>
	/// Buckets values 2–14 into indices 0–12 and returns at the first value seen twice.
	/// </summary>
	private bool isAnyOnePairs(Vector2[] cArr)
	{
		int[] rankCounts = new int[13];
		for(int i = 0; i < 13; i++)
		{
			rankCounts[i] = 0;
		}
		
		for(int i = 0; i < cArr.Length; i++)
		{
			rankCounts[Mathf.RoundToInt(cArr[i].y - 2)]++;
			
			if(rankCounts[Mathf.RoundToInt(cArr[i].y - 2)] >= 2)
				return true;
		}
		
		return false;
	}

	/// <summary>
	/// Two distinct values seen at least twice succeed, so a full house qualifies too.
	/// </summary>
	private bool isAnyTwoPairs(Vector2[] cArr)
	{		
		int checkCountAny = 0;
		
		int[] rankCounts = new int[13];
		for(int i = 0; i < 13; i++)
		{
			rankCounts[i] = 0;
		}
		
		for(int i = 0; i < cArr.Length; i++)
		{
			rankCounts[Mathf.RoundToInt(cArr[i].y - 2)]++;
		}
		for(int i = 0; i < 13; i++)
		{
			if(rankCounts[i] >= 2)
			{
				checkCountAny++;
				
				if(checkCountAny >= 2)
					return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Finds the nearest card within MIN_DISTANCE_TO_CARD, skipping the dragged card and cards
	/// whose parentCScript is the dragged card, and redirects a hit on a child card to its parent.
	/// If the target's incYShift plus countInFlyingSteck exceeds 5 the drop is refused with null;
	/// at exactly 5 readyFiveCards scores the hand before the target is returned. Empty slots are
	/// tried only when no card is in range.
	/// </summary>
	public CardScript isAnyIntersection(float screenX, float screenY, CardScript selfScript, int countInFlyingSteck)
	{		
		float nearestDistance = 1000f;
		int index = -1;
		for(int i = 0; i < cardsArr.Length; i++)
		{			
			if(cardsArr[i].GetComponent<CardScript>().parentCScript != null &&
			   cardsArr[i].GetComponent<CardScript>().parentCScript == selfScript)
				continue;
			
			if(cardsArr[i].GetComponent<CardScript>() == selfScript)
				continue;
			
			if(cardsArr[i].GetComponent<CardScript>().checkIntersection(screenX, screenY, false, -1) < nearestDistance)
			{
				index = i;
				nearestDistance = cardsArr[i].GetComponent<CardScript>().checkIntersection(screenX, screenY, false, -1);
			}
		}
		
		if(nearestDistance > MIN_DISTANCE_TO_CARD)
			index = -1;
		
		
		if(index > -1)
		{
			if(cardsArr[index].GetComponent<CardScript>().parentCScript != null)
			{
				// A target at incYShift 3 with 2 cards dragged gives 5, so the hand is scored;
				// with 3 dragged it gives 6 and null.
				if(cardsArr[index].GetComponent<CardScript>().parentCScript.incYShift + countInFlyingSteck <= 5)
				{
					if(cardsArr[index].GetComponent<CardScript>().parentCScript.incYShift + countInFlyingSteck == 5)
						readyFiveCards(cardsArr[index].GetComponent<CardScript>().parentCScript, selfScript);
						
					return cardsArr[index].GetComponent<CardScript>().parentCScript;
				}
				return null;
			}
			else
			{	
				if(cardsArr[index].GetComponent<CardScript>().incYShift + countInFlyingSteck <= 5)
				{	
					if(cardsArr[index].GetComponent<CardScript>().incYShift + countInFlyingSteck == 5)
						readyFiveCards(cardsArr[index].GetComponent<CardScript>(), selfScript);
						
					return cardsArr[index].GetComponent<CardScript>();
				}
				return null;
			}
		}
		
		
		nearestDistance = 1000f;
		index = -1;
		// Slots are measured with the empty flag and the dragged card's colForCalcLoose passed to
		// checkIntersection, under the same distance limit.
		for(int i = 0; i < emptyCardsArr.Length; i++)
		{
			if(emptyCardsArr[i].GetComponent<CardScript>().checkIntersection(screenX, screenY, true, selfScript.colForCalcLoose) < nearestDistance)
			{
				nearestDistance = emptyCardsArr[i].GetComponent<CardScript>().checkIntersection(screenX, screenY, true, selfScript.colForCalcLoose);
				index = i;
			}
		}
		if(nearestDistance > MIN_DISTANCE_TO_CARD)
			index = -1;
		
		if(index > -1)
		{
			return emptyCardsArr[index].GetComponent<CardScript>();
		}
				
		return null;
	}
	
	/// <summary>
	/// Adds the hand type to the profile's collected flags only if it is missing, then sets
	/// RunTheGamut progress to the new count; on mobile the flags are also saved to PlayerPrefs as
	/// an int.
	/// </summary>
	private void UpdateCollectedCombinations(Profile.CardCombinations combination)
	{		
		if((Profile.ProfileManager.Instance.currentProfile().CollectedCombinations & combination) != combination)
		{
			Profile.ProfileManager.Instance.currentProfile().CollectedCombinations |= combination;
			
			Profile.ProfileManager.Instance.currentProfile().SetAchievValueCurrent("RunTheGamut", Profile.ProfileManager.Instance.currentProfile().CombinationsCount);
			
			GameObject.Find("Main Camera").transform.GetComponent<MinigameScript>().UpdateAchievement("RunTheGamut", 0, 1);
			
			if(Application.isMobilePlatform)
			{
				PlayerPrefs.SetInt("CollectedCombinations", (int)Profile.ProfileManager.Instance.currentProfile().CollectedCombinations);
				PlayerPrefs.Save();
			}
		}
		
		// Every enum value but None being collected completes the achievement.
		if(Profile.ProfileManager.Instance.currentProfile().CombinationsCount == System.Enum.GetValues(typeof(Profile.CardCombinations)).Length - 1)
		{
			GameObject.Find("Main Camera").transform.GetComponent<MinigameScript>().UpdateAchievement("RunTheGamut", 9, 1);
		}
	}
}
