/*
 * Drives one playing card in a drag-and-drop stacking minigame. Each frame, Update checks whether
 * the pointer is over this card and, if so, passes touch phases to the stack's root card through
 * draging. The root stores its grip offset when a touch begins and follows the pointer while it
 * moves. On release, it asks CardManager for a target, then snaps back, moves onto an empty slot,
 * or joins the target's stack. A stack is the root's cardList; when the target's readyFiveCards
 * flag is set, that stack flies as a set to a bottom row. Zcurrent, zOrder and
 * CardManager.animationEnding are shared by all cards, and input is ignored while animationEnding
 * is true.
 */
using UnityEngine;
using Facebook.Unity;

public class CardScript : MonoBehaviour {

	/// <summary>
	/// Shared by every card and only ever decreased by 0.01 on each drag start, move and flight, so
	/// the latest moved card gets the lowest z of all.
	/// </summary>
	public static float Zcurrent;
	private string _mast;
	private string _value;
	private bool _nowFlying;
	private bool _canDraging;
	private bool _isHide;
	private bool _onBoad;
	private bool nowMoving;
	private Vector2 deltaDrag;
	private Vector3 lastPosition;
	private int _colForCalcLoose;
	private int _col;
	private int _row;
	/// <summary>
	/// Slot 0 is always this card from init; later slots hold cards added through addToCardList,
	/// five cards in all.
	/// </summary>
	private CardScript[] cardList;
	/// <summary>
	/// Counts the cards stacked on this one plus one; a card dropped here lands YShift times this
	/// value below it, so with one child (value 2) it lands two shifts down.
	/// </summary>
	public int incYShift;
	/// <summary>
	/// Root card of the stack this card belongs to, or null when this card is a root.
	/// </summary>
	public CardScript parentCScript;
	public Camera mainCamera;
	MinigameBase _minigameBase;

	public bool isHide
	{
		get {
			return _isHide;
		}
	}

	public CardScript[] CardList
	{
		get {
			return cardList;
		}
	}

	public string mast
	{
		get {
			return _mast;
		}
	}

	/// <summary>
	/// "j", "q", "k" and "a" map to 11 to 14, and numeric strings return their number, e.g. "7"
	/// gives 7; the starting 100 is always overwritten because TryParse writes 0 when parsing
	/// fails, so any other text returns 0.
	/// </summary>
	public int value
	{
		get {
			int value = 100;
			int.TryParse (_value, out value);
			switch (_value) {
			case "j":
				return 11;
			case "q":
				return 12;
			case "k":
				return 13;
			case "a":
				return 14;
			default:
				if (value <= 10)
					return value;
				else
					return int.Parse (_value);
			}
		}
	}

	/// <summary>
	/// Walks up to the root card, so every card in a stack reports the root's column.
	/// </summary>
	public int colForCalcLoose
	{
		get {
			if (parentCScript == null)
				return _colForCalcLoose;
			else
				return parentCScript.colForCalcLoose;
		}
	}

	public int col
	{
		get {
			return _col;
		}
		// Assigning writes only the column read by colForCalcLoose; the getter keeps returning the
		// column given to init.
		set {
			_colForCalcLoose = value;
		}
	}

	public bool readyFiveCards;
	public bool emptyCard;
	/// <summary>
	/// Z offset accumulated across completed sets so each later set flies to lower z; reset to 0
	/// whenever any card runs Start.
	/// </summary>
	static float zOrder = 0;
	/// <summary>
	/// Former first child of a dragged stack, kept so its z can be set once the move tween ends.
	/// </summary>
	GameObject correctChildGO = null;
	Vector2 startPos;
	void Start () {
		zOrder = 0;
		nowMoving = false;
		mainCamera = GameObject.Find ("Main Camera").GetComponent<Camera>();
		_minigameBase = mainCamera.GetComponent<MinigameBase>();
	}

	public bool isNowMoving
	{
		get {
			return nowMoving;
		}
	}

	public bool isOnBoad
	{
		get {
			return _onBoad;
		}
	}

	/// <summary>
	/// Resets the card as a hidden root on the board; a draggable card is turned face up at once
	/// without animation, and an empty-slot card shows its back at half scale.
	/// </summary>
	public void init(string mast, string value, bool canDragingIt, int col, int row, bool newEmptyCard = false) {

		correctChildGO = null;

		_onBoad = true;
		emptyCard = newEmptyCard;
		if (emptyCard) {
			gameObject.transform.FindChild ("back").transform.localScale = new Vector2 (.5f, .5f);
		}
		readyFiveCards = false;
		incYShift = 1;
		cardList = new CardScript[5];
		cardList [0] = this;
		parentCScript = null;
		_colForCalcLoose = col;
		_col = col;
		_row = row;
		_mast = mast;
		_value = value;
		_isHide = true;
		_canDraging = canDragingIt;
		_nowFlying = false;
		if (_canDraging)
			flipToVisible (false);
		lastPosition = new Vector3 ();
	}

	/// <summary>
	/// Gives the added card this stack's column, raises incYShift, and stores it in the first free
	/// slot; when all five are taken, slot 4 is overwritten.
	/// </summary>
	void addToCardList(CardScript cardScript) {
		cardScript.col = colForCalcLoose;
		incYShift += 1;
		for (int i = 0; i < 5; i++) {
			if (cardList [i] == null) {
				cardList [i] = cardScript;
				return;
			}
		}
		cardList [4] = cardScript;
	}

	/// <summary>
	/// Remembers the position for backToStartPos, moves the card to a new lowest z, and stores the
	/// card-to-pointer offset so dragingCard keeps the grip point fixed.
	/// </summary>
	public void startDrag(float x, float y) {
		lastPosition.x = this.transform.localPosition.x;
		lastPosition.y = this.transform.localPosition.y;
		lastPosition.z = this.transform.localPosition.z;

		this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, Zcurrent - 0.01f);
		Zcurrent -= 0.01f;
			
		nowMoving = true;
		deltaDrag = new Vector2 (this.transform.localPosition.x - x, this.transform.localPosition.y - y);

		// Points CardManager at row _row - 1 of this column for a FlipVisibleCard call after a
		// drop.
		CardManager.NeedFlipCol = _col;
		CardManager.NeedFlipRow = _row - 1;

		mainCamera.GetComponent<MinigameScript> ().PlaySoundStartDrag ();
	}

	void dragingCard(float x, float y) {
		this.transform.localPosition = new Vector3 (x + deltaDrag.x, y + deltaDrag.y, this.transform.localPosition.z);
	}

	void stopDrag(float x, float y, float screenX, float screenY) {
		CardManager.Instance.lastHandPosX = screenX;
		CardManager.Instance.lastHandPosY = screenY;
		// Colliders of the dragged stack and its parent are off only during the intersection
		// query, so isAnyIntersection cannot pick them, and are turned back on right after.
		gameObject.GetComponent<BoxCollider2D> ().enabled = false;
		for (int i = 0; i < cardList.Length; i++) {
			if (cardList[i] != null)
				cardList[i].gameObject.GetComponent<BoxCollider2D> ().enabled = false;
		}
		if (parentCScript != null) {
			parentCScript.gameObject.GetComponent<BoxCollider2D> ().enabled = false;
		}
		CardScript targetCard = CardManager.Instance.isAnyIntersection (screenX, screenY, this, incYShift);
		gameObject.GetComponent<BoxCollider2D> ().enabled = true;
		for (int i = 0; i < cardList.Length; i++) {
			if (cardList[i] != null)
				cardList[i].gameObject.GetComponent<BoxCollider2D> ().enabled = true;
		}
		if (parentCScript != null) {
			parentCScript.gameObject.GetComponent<BoxCollider2D> ().enabled = true;
		}
		if (targetCard == null) {
			backToStartPos ();
		} else {
			// On an empty slot the card moves to 0.2 below the slot's z and takes the slot's
			// column, staying a root.
			if (targetCard.emptyCard) {
				correctNewPos (targetCard.transform.localPosition.x, targetCard.transform.localPosition.y, true, targetCard.transform.localPosition.z - 0.2f);
				CardManager.NeedFlipCol = _col;
				CardManager.NeedFlipRow = _row - 1;
				CardManager.Instance.FlipVisibleCard(true);
				_colForCalcLoose = targetCard.col;
			} else {
				// Otherwise the dragged stack joins the target: this card goes below the target's
				// last card, then each child moves into the target's list and is cleared here,
				// leaving only this card in its own list.
				parentCScript = targetCard;
				if (cardList [1] != null) {
					correctChildGO = cardList [1].gameObject;
				}
				correctNewPos (targetCard.transform.localPosition.x, targetCard.transform.localPosition.y - CardManager.YShift * parentCScript.incYShift);
				parentCScript.addToCardList (this);
				for (int i = 1; i < cardList.Length; i++) {
					if (cardList [i] != null) {
						cardList [i].parentCScript = parentCScript;
						parentCScript.addToCardList (cardList [i]);
						cardList [i] = null;
					}
				}
				incYShift = 1;
				CardManager.Instance.FlipVisibleCard (true);
				// For a completed set, card i flies to startPos.y minus i times YShiftBottom over
				// (i+1) times 0.2 s, e.g. card 2 takes 0.6 s; the bottom x then advances so the
				// next set lands beside it.
				if (parentCScript.readyFiveCards) {
					startPos = new Vector2 (CardManager.Instance.baseXPosBottom, CardManager.baseYPosBottom);
					for (int i = 0; i < parentCScript.cardList.Length; i++) {
						parentCScript.cardList [i].FlyTo (new Vector3 (startPos.x, startPos.y - (i*CardManager.YShiftBottom), parentCScript.transform.localPosition.z + (-0.1f * i) + zOrder), (i + 1) * 0.2f, i == 0);
					}
					zOrder += (-0.1f * parentCScript.cardList.Length);
					CardManager.Instance.baseXPosBottom += CardManager.XShiftBottom;

					parentCScript.readyFiveCardsParent ();
					this.transform.parent = GameObject.Find ("cards_cont").transform;
				}
			}
			// Runs after any drop onto a target, whether an empty slot or a stack.
			CardManager.Instance.checkNoMoves ();
		}
		nowMoving = false;
		mainCamera.GetComponent<MinigameScript> ().PlaySoundStopDrag ();
	}

	/// <summary>
	/// Flips the card at row _row - 1 in this card's column, using the same NeedFlip fields as
	/// startDrag.
	/// </summary>
	public void readyFiveCardsParent() {
		CardManager.NeedFlipCol = _col;
		CardManager.NeedFlipRow = _row - 1;
		CardManager.Instance.FlipVisibleCard(true);
	}

	/// <summary>
	/// With animation, the back shrinks to zero width over 0.3 s, then the child named _mast +
	/// _value grows from zero width over another 0.3 s; animationEnding stays true until the second
	/// tween ends, blocking drags on every card.
	/// </summary>
	public void flipToVisible(bool needFlipVisible) {
		if (!_isHide)
			return;

		GameObject cardBack = gameObject.transform.FindChild ("back").gameObject;
		_canDraging = true;
		_isHide = false;

		CardManager.animationEnding = true;

		if (needFlipVisible) {
			mainCamera.GetComponent<MinigameScript> ().PlaySoundFlipCard ();
			LeanTween.scaleX (cardBack, 0, 0.3f).setEase (LeanTweenType.easeOutQuad).setOnComplete (onCompleteflipToVisible);
		} else {
			cardBack.transform.localScale = new Vector3 (0, 1, 1);
			gameObject.transform.FindChild (_mast + _value).gameObject.SetActive (true);
			gameObject.transform.FindChild (_mast + _value).localScale = new Vector3 (1, 1, 1);
			CardManager.animationEnding = false;
		}
	}

	void onCompleteflipToVisible(object e) {
		gameObject.transform.FindChild (_mast + _value).gameObject.SetActive (true);
		gameObject.transform.FindChild (_mast + _value).localScale = new Vector3 (0, 1, 1);
		LeanTween.scaleX (gameObject.transform.FindChild (_mast + _value).gameObject, 1, 0.3f).setEase (LeanTweenType.easeOutQuad).setOnComplete (onCompleteflipToVisibleEnd);
	}

	void onCompleteflipToVisibleEnd(object e) {
		CardManager.animationEnding = false;
	}

	/// <summary>
	/// Tweens to the target in 0.3 s, using a new lowest Zcurrent unless an explicit z is given;
	/// onCompleteFunc clears animationEnding.
	/// </summary>
	void correctNewPos(float x, float y, bool setZ = false, float z = 0) {
		if (setZ) {
			LeanTween.moveLocal (gameObject, new Vector3 (x, y, z), 0.3f).setEase (LeanTweenType.easeOutQuad).setOnComplete (onCompleteFunc);
		}
		else {
			LeanTween.moveLocal (gameObject, new Vector3 (x, y, Zcurrent - 0.01f), 0.3f).setEase (LeanTweenType.easeOutQuad).setOnComplete (onCompleteFunc);
			Zcurrent -= 0.01f;
		}
		CardManager.animationEnding = true;
	}

	/// <summary>
	/// Only after the tween does a stacked card become a child transform of its root, with local z
	/// of minus parent incYShift hundredths; flying cards are skipped because FlyTo already
	/// reparented them.
	/// </summary>
	void onCompleteFunc(object e) {
		CardManager.animationEnding = false;
		if (parentCScript == null)
			return;
		if (!_nowFlying) {
			gameObject.transform.parent = parentCScript.gameObject.transform;
			gameObject.transform.localPosition = new Vector3 (gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, -parentCScript.incYShift * 0.01f);
			if (correctChildGO != null) {
				correctChildGO.transform.localPosition = new Vector3 (correctChildGO.transform.localPosition.x, correctChildGO.gameObject.transform.localPosition.y, -0.005f);
				correctChildGO = null;
			}
		}
	}

	/// <summary>
	/// Reparents to cards_cont and sets z at once, so only x and y visibly move; only non-first
	/// cards play the landing sound.
	/// </summary>
	public void FlyTo(Vector3 pos, float time, bool firstCard = false) {
		_nowFlying = true;
		_onBoad = false;
		gameObject.transform.parent = GameObject.Find ("cards_cont").transform;
		gameObject.transform.localPosition = new Vector3 (gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, pos.z);
		if (firstCard) {
			LeanTween
				.moveLocal (gameObject, new Vector3 (pos.x, pos.y, pos.z), time).setEase (LeanTweenType.easeOutQuad);
		} else {
			LeanTween
				.moveLocal (gameObject, new Vector3 (pos.x, pos.y, pos.z), time).setEase (LeanTweenType.easeOutQuad).setOnComplete (onCompleteFlyTo);
		}
		Zcurrent -= 0.01f;
	}

	void onCompleteFlyTo(object e) {
		mainCamera.GetComponent<MinigameScript> ().PlaySoundCardsBottom ();
	}

	/// <summary>
	/// Returns to the position saved in startDrag over 0.5 s, using onCompleteflipToVisibleEnd only
	/// to clear animationEnding.
	/// </summary>
	void backToStartPos() {
		LeanTween.moveLocal (gameObject, new Vector3 (lastPosition.x, lastPosition.y, lastPosition.z), 0.5f).setEase (LeanTweenType.easeOutQuad).setOnComplete (onCompleteflipToVisibleEnd);
		CardManager.animationEnding = true;
	}

	/// <summary>
	/// Gives the distance from the point to the card's world position, or 10000 for a hidden card
	/// (unless isForEmpty) or a card in column selfCol.
	/// </summary>
	public float checkIntersection (float screenX, float screenY, bool isForEmpty = false, int selfCol = -1) {
		if (((_isHide) && (!isForEmpty)) || (selfCol == _col))
			return 10000;
		return Vector2.Distance(new Vector2(screenX, screenY),  new Vector2 (this.transform.position.x, this.transform.position.y));
	}

	/// <summary>
	/// A new drag starts only if the 2D raycast under the pointer hits a collider with this
	/// object's name; once moving, that test is skipped, so the drag continues off the card.
	/// </summary>
	void Update () {
		if (_minigameBase.IsPaused ())
			return;
		if (!_canDraging || _nowFlying)
			return;
		if (CardManager.animationEnding)
			return;
		if (!nowMoving) {
			RaycastHit2D hit = Physics2D.Raycast(mainCamera.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
			if (hit.collider != null) {
				if (hit.collider.name != this.name)
					return;
			}
			else
				return;
		}
		// Input is routed through the stack root so the whole stack moves together.
		if (parentCScript != null)
			parentCScript.draging();
		else
			draging();
	}

	/// <summary>
	/// Maps the pointer to camera units: x = ((mouse.x - width/2) / width * 2) * orthographicSize *
	/// aspect, e.g. width 800 and mouse 600 give 0.5 times orthographicSize times aspect; only the
	/// first touch's phase is read, but the position is Input.mousePosition.
	/// </summary>
	public void draging () {
		if (Input.touchCount > 0) {
			switch (Input.touches [0].phase) {

			case TouchPhase.Began:
				if (parentCScript == null)
					startDrag (((Input.mousePosition.x - Screen.width / 2) / Screen.width * 2) * mainCamera.GetComponent<Camera> ().orthographicSize * mainCamera.aspect, ((Input.mousePosition.y - Screen.height / 2) / Screen.height * 2) * mainCamera.GetComponent<Camera> ().orthographicSize);
				else
					parentCScript.startDrag (((Input.mousePosition.x - Screen.width / 2) / Screen.width * 2) * mainCamera.GetComponent<Camera> ().orthographicSize * mainCamera.aspect, ((Input.mousePosition.y - Screen.height / 2) / Screen.height * 2) * mainCamera.GetComponent<Camera> ().orthographicSize);
				break;

			case TouchPhase.Moved:
				if (nowMoving)
					dragingCard (((Input.mousePosition.x - Screen.width / 2) / Screen.width * 2) * mainCamera.GetComponent<Camera> ().orthographicSize * mainCamera.aspect, ((Input.mousePosition.y - Screen.height / 2) / Screen.height * 2) * mainCamera.GetComponent<Camera> ().orthographicSize);
				break;

			case TouchPhase.Canceled:
			case TouchPhase.Ended:
				// Passes the card's world position, not the pointer, as the point for the
				// intersection search.
				if (nowMoving)
					stopDrag (0, 0, this.transform.position.x, this.transform.position.y);
				break;
			}
		}
	}
}
