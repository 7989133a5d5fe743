/*
 * Loops a two-move card demonstration built from chained LeanTween completion callbacks.
 * resetTutorial waits one second, lays out a left column, a right column and two loose cards, then
 * drags bk_card onto the left column. startFlyCard scores that move and flies the left column
 * away. startMoveHandAfterFirstMatch and startSecCard then drag ca_card onto the right column.
 * startFlyCardSec scores the second move, flies the right column away, and its last card calls
 * resetTutorialInt to repeat. Each scoring step fades in a popup and starts a frame counter that
 * Update uses to lift that popup's RightText. All objects are found by name under "container", so
 * scene renames break the chain at that step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tutorial2 : MonoBehaviour
{
	/// <summary>
	/// Label of the first popup, assigned in startFlyCard before cokefT becomes nonzero.
	/// </summary>
	GameObject RightText;
	/// <summary>
	/// Label of the second popup, a child with the same name under popUp2, assigned in
	/// startFlyCardSec before cokefTSec becomes nonzero.
	/// </summary>
	GameObject RightTextSec;
	/// <summary>
	/// Frames left to lift RightText. Each count is independent, so both labels can rise at the
	/// same time.
	/// </summary>
	int cokefT;
	int cokefTSec;

	/// <summary>
	/// Scales only hand and card movement durations: 1.5 steps take 0.3 s by default, the first
	/// column 0.2 s and the second column 0.16 s. Flips, delays and the one-second pause are fixed.
	/// </summary>
	public float animationCoef = 0.2f;

	void Start ()
	{
		resetTutorialInt ();
	}

	/// <summary>
	/// Called when the first column's last card lands. The hand moves to x 1.96, where
	/// resetTutorial left ca_card, and keeps its own z.
	/// </summary>
	void startMoveHandAfterFirstMatch ()
	{
		Transform go = gameObject.transform.FindChild ("container").FindChild ("hand");
		LeanTween.moveLocal (go.gameObject, new Vector3 (1.96f, 0, go.transform.localPosition.z), 1.5f * animationCoef).setOnComplete (startSecCard);
	}

	/// <summary>
	/// The card and the hand share a target x and y and a duration, so the hand appears to carry
	/// ca_card onto the bottom of the right column at x 4.36. Only the card's tween continues the
	/// chain.
	/// </summary>
	void startSecCard ()
	{
		Transform go = gameObject.transform.FindChild ("container").FindChild ("ca_card");
		LeanTween.moveLocal (go.gameObject, new Vector3 (4.36f, -3.2f, -0.4f), 1.5f * animationCoef).setOnComplete (startFlyCardSec);
		go = gameObject.transform.FindChild ("container").FindChild ("hand");
		LeanTween.moveLocal (go.gameObject, new Vector3 (4.36f, -3.2f, -1.05f), 1.5f * animationCoef); 

		// FindChild looks only at direct children, so this ca_card under backSpr3 is a different
		// object from the one under container that is moving. Its width is zeroed so the next flip
		// can reveal it.
		go = gameObject.transform.FindChild ("container").FindChild ("backSpr3").FindChild ("ca_card");
		go.localScale = new Vector3 (0, 0.197842f, 1);
	}

	/// <summary>
	/// Second scoring step, reached when ca_card lands. It follows the same pattern as
	/// startFlyCard, but uses popUp2, RightTextSec and the right column.
	/// </summary>
	void startFlyCardSec ()
	{
		Transform go = gameObject.transform.FindChild ("container").FindChild ("backSpr3").FindChild ("mainBack_card");
		go.localScale = new Vector3 (0.197842f, 0.197842f, 1);
		LeanTween.scaleX (go.gameObject, 0, 0.3f).setEase (LeanTweenType.easeOutQuad).setOnComplete (onCompleteflipToVisibleThird);

		gameObject.transform.FindChild ("container").FindChild ("popUp2").FindChild ("RightText").gameObject.SetActive (true);
		// Restarting the fade each loop keeps it from staying at its finished alpha.
		gameObject.transform.FindChild ("container").FindChild ("popUp2").FindChild ("RightText").gameObject.GetComponent<TweenAlpha> ().ResetToBeginning ();
		gameObject.transform.FindChild ("container").FindChild ("popUp2").FindChild ("RightText").gameObject.GetComponent<TweenAlpha> ().enabled = true;
		gameObject.transform.FindChild ("container").FindChild ("popUp2").FindChild ("RightText").gameObject.GetComponent<TweenAlpha> ().PlayForward ();
		gameObject.transform.FindChild ("container").FindChild ("popUp2").FindChild ("RightText").gameObject.GetComponent<UILabel> ().text = TextManager.GetText ("popupCombin_6") + " +13";

		gameObject.transform.FindChild ("container").FindChild ("popUp2").gameObject.transform.localPosition = new Vector3 (gameObject.transform.FindChild ("container").FindChild ("popUp2").gameObject.transform.localPosition.x, -2.763641f, gameObject.transform.FindChild ("container").FindChild ("popUp2").gameObject.transform.localPosition.z);
		RightTextSec = gameObject.transform.FindChild ("container").FindChild ("popUp2").FindChild ("RightText").gameObject;
		RightTextSec.transform.localPosition = new Vector3 (RightTextSec.transform.localPosition.x, 0, RightTextSec.transform.localPosition.z);
		// At 0.01 per frame, 500 frames lift this label 5 units. Because the count is in frames,
		// the time it takes depends on frame rate.
		cokefTSec = 500;

		// Card i goes to x -1.82, y = -6.407 - 0.423·(i+1), z = -0.1·i, after 0.05·(i+1) s. For
		// example, ba_card lands at y -6.83, and ca_card (i=4) lands at y -8.522, z -0.4, after
		// 0.25 s.
		int i = 0;
		go = gameObject.transform.FindChild ("container").FindChild ("ba_card");
		LeanTween.moveLocal (go.gameObject, new Vector3 (-1.82f, -6.407f - 0.423f * (i + 1), -0.1f * i), 0.8f * animationCoef).setDelay (0.05f*(i+1));
		i++;
		go = gameObject.transform.FindChild ("container").FindChild ("xa_card");
		LeanTween.moveLocal (go.gameObject, new Vector3 (-1.82f, -6.407f- 0.423f * (i + 1), -0.1f * i), 0.8f * animationCoef).setDelay (0.05f*(i+1));
		i++;
		go = gameObject.transform.FindChild ("container").FindChild ("p6_card");
		LeanTween.moveLocal (go.gameObject, new Vector3 (-1.82f, -6.407f - 0.423f * (i + 1), -0.1f * i), 0.8f * animationCoef).setDelay (0.05f*(i+1));
		i++;
		go = gameObject.transform.FindChild ("container").FindChild ("pa_card");
		LeanTween.moveLocal (go.gameObject, new Vector3 (-1.82f, -6.407f- 0.423f * (i + 1), -0.1f * i), 0.8f * animationCoef).setDelay (0.05f*(i+1));
		i++;
		go = gameObject.transform.FindChild ("container").FindChild ("ca_card");
		// Only this card, which has the longest delay and the same duration as the others, ends
		// the cycle and restarts the loop through resetTutorialInt.
		LeanTween.moveLocal (go.gameObject, new Vector3 (-1.82f, -6.407f- 0.423f * (i + 1), -0.1f * i), 0.8f * animationCoef).setDelay (0.05f*(i+1)).setOnComplete (resetTutorialInt);


		// Flips backSpr4 in the same two-half way as the other flips: the back shrinks to zero
		// width here, and onCompleteflipToVisibleFourth widens x5_card.
		go = gameObject.transform.FindChild ("container").FindChild ("backSpr4").FindChild ("mainBack_card");
		go.localScale = new Vector3 (0.197842f, 0.197842f, 1);
		LeanTween.scaleX (go.gameObject, 0, 0.3f).setEase (LeanTweenType.easeOutQuad).setOnComplete (onCompleteflipToVisibleFourth);


		go = gameObject.transform.FindChild ("container").FindChild ("backSpr4").FindChild ("x5_card");
		go.localScale = new Vector3 (0, 0.197842f, 1);
	}

	/// <summary>
	/// First scoring step, reached when the hand finishes dragging bk_card. It flips backSpr and
	/// backSpr2, fades both popup labels, and flies the left column away.
	/// </summary>
	void startFlyCard ()
	{
		Transform go = gameObject.transform.FindChild ("container").FindChild ("backSpr").FindChild ("mainBack_card");
		go.localScale = new Vector3 (0.197842f, 0.197842f, 1);
		LeanTween.scaleX (go.gameObject, 0, 0.3f).setEase (LeanTweenType.easeOutQuad).setOnComplete (onCompleteflipToVisible);

		// LeftText's fade is replayed without calling SetActive, unlike RightText, so it only
		// shows if it is already active in the scene.
		gameObject.transform.FindChild ("container").FindChild ("popUp").FindChild ("LeftText").gameObject.GetComponent<TweenAlpha> ().ResetToBeginning ();
		gameObject.transform.FindChild ("container").FindChild ("popUp").FindChild ("LeftText").gameObject.GetComponent<TweenAlpha> ().enabled = true;
		gameObject.transform.FindChild ("container").FindChild ("popUp").FindChild ("LeftText").gameObject.GetComponent<TweenAlpha> ().PlayForward ();

		gameObject.transform.FindChild ("container").FindChild ("popUp").FindChild ("RightText").gameObject.SetActive (true);
		gameObject.transform.FindChild ("container").FindChild ("popUp").FindChild ("RightText").gameObject.GetComponent<TweenAlpha> ().ResetToBeginning ();
		gameObject.transform.FindChild ("container").FindChild ("popUp").FindChild ("RightText").gameObject.GetComponent<TweenAlpha> ().enabled = true;
		gameObject.transform.FindChild ("container").FindChild ("popUp").FindChild ("RightText").gameObject.GetComponent<TweenAlpha> ().PlayForward ();
		gameObject.transform.FindChild ("container").FindChild ("popUp").FindChild ("RightText").gameObject.GetComponent<UILabel> ().text = TextManager.GetText ("popupCombin_1") + " +5";

		gameObject.transform.FindChild ("container").FindChild ("popUp").gameObject.transform.localPosition = new Vector3 (gameObject.transform.FindChild ("container").FindChild ("popUp").gameObject.transform.localPosition.x, -2.763641f, gameObject.transform.FindChild ("container").FindChild ("popUp").gameObject.transform.localPosition.z);
		RightText = gameObject.transform.FindChild ("container").FindChild ("popUp").FindChild ("RightText").gameObject;
		RightText.transform.localPosition = new Vector3 (RightText.transform.localPosition.x, 0, RightText.transform.localPosition.z);
		// 90 frames at 0.01 per frame lift RightText 0.9 units.
		cokefT = 90; 

		// Card i goes to x -4.09, y = -6.407 - 0.423·(i+1), z = -0.1·i, after 0.05·(i+1) s.
		// c2_card lands at y -6.83, and bk_card (i=4) lands at y -8.522 after 0.25 s.
		int i = 0;
		go = gameObject.transform.FindChild ("container").FindChild ("c2_card");
		LeanTween.moveLocal (go.gameObject, new Vector3 (-4.09f, -6.407f - 0.423f * (i + 1), -0.1f * i), 1f * animationCoef).setDelay (0.05f*(i+1));
		i++;
		go = gameObject.transform.FindChild ("container").FindChild ("p2_card");
		LeanTween.moveLocal (go.gameObject, new Vector3 (-4.09f, -6.407f - 0.423f * (i + 1), -0.1f * i), 1f * animationCoef).setDelay (0.05f*(i+1));
		i++;
		go = gameObject.transform.FindChild ("container").FindChild ("p10_card");
		LeanTween.moveLocal (go.gameObject, new Vector3 (-4.09f, -6.407f - 0.423f * (i + 1), -0.1f * i), 1f * animationCoef).setDelay (0.05f*(i+1));
		i++;
		go = gameObject.transform.FindChild ("container").FindChild ("ck_card");
		LeanTween.moveLocal (go.gameObject, new Vector3 (-4.09f, -6.407f - 0.423f * (i + 1), -0.1f * i), 1f * animationCoef).setDelay (0.05f*(i+1));
		i++;
		go = gameObject.transform.FindChild ("container").FindChild ("bk_card");
		// The last card continues the chain to the second move instead of restarting the loop.
		LeanTween.moveLocal (go.gameObject, new Vector3 (-4.09f, -6.407f - 0.423f * (i + 1), -0.1f * i), 1f * animationCoef).setDelay (0.05f*(i+1)).setOnComplete (startMoveHandAfterFirstMatch);

		go = gameObject.transform.FindChild ("container").FindChild ("backSpr2").FindChild ("mainBack_card");
		go.localScale = new Vector3 (0.197842f, 0.197842f, 1);
		LeanTween.scaleX (go.gameObject, 0, 0.3f).setEase (LeanTweenType.easeOutQuad).setOnComplete (onCompleteflipToVisibleSec);

		go = gameObject.transform.FindChild ("container").FindChild ("backSpr2").FindChild ("cq_card");
		go.localScale = new Vector3 (0, 0.197842f, 1);
	}

	void resetTutorialInt ()
	{
		// StartCoroutine cannot run on an inactive object, hence the check. If the object is
		// inactive when this is called, the loop stops, and Start, which runs only once, will not
		// restart it.
		if (gameObject.activeInHierarchy) {
			// The coroutine is started by name, so renaming resetTutorial breaks this call without
			// any compile error.
			StartCoroutine ("resetTutorial");
			transform.Find ("container").Find ("description_txt").GetComponent<UILabel> ().text = MinigameBase.GetText ("helpTextDown1_full");
		}
	}

	IEnumerator resetTutorial ()
	{
		// Holds the finished layout on screen for one second before the snap back.
		yield return new WaitForSeconds (1f);

		Transform go = gameObject.transform.FindChild ("container").FindChild ("bk_card");
		// The left column is laid out at x -0.41, with y stepping down by about 0.8 and z by 0.1
		// per card. bk_card and the hand start together at x -2.8, y 0.
		go.transform.localPosition = new Vector3 (-2.8f, 0, -0.4f);

		go = gameObject.transform.FindChild ("container").FindChild ("c2_card");
		go.transform.localPosition = new Vector3 (-0.41f, -0.51f, 0);
		go = gameObject.transform.FindChild ("container").FindChild ("p2_card");
		go.transform.localPosition = new Vector3 (-0.41f, -1.3f, -0.1f);
		go = gameObject.transform.FindChild ("container").FindChild ("p10_card");
		go.transform.localPosition = new Vector3 (-0.41f, -2.1f, -0.2f);
		go = gameObject.transform.FindChild ("container").FindChild ("ck_card");
		go.transform.localPosition = new Vector3 (-0.41f, -2.9f, -0.3f);

		go = gameObject.transform.FindChild ("container").FindChild ("hand");
		go.transform.localPosition = new Vector3 (-2.8f, 0f, go.transform.localPosition.z);
		go = gameObject.transform.FindChild ("container").FindChild ("bk_card");
		// bk_card slides to y -3.2 at the bottom of the left column. The hand tween below has the
		// same target x and y and the same duration, so the two move together.
		LeanTween.moveLocal (go.gameObject, new Vector3 (-0.41f, -3.2f, -0.4f), 1.5f * animationCoef); 


		go = gameObject.transform.FindChild ("container").FindChild ("ba_card");
		// The right column is laid out at x 4.36 with the same spacing. ca_card waits apart at x
		// 1.96 for the second move.
		go.transform.localPosition = new Vector3 (4.36f, -0.61f, 0);
		go = gameObject.transform.FindChild ("container").FindChild ("xa_card");
		go.transform.localPosition = new Vector3 (4.36f, -1.41f, -0.1f);
		go = gameObject.transform.FindChild ("container").FindChild ("p6_card");
		go.transform.localPosition = new Vector3 (4.36f, -2.21f, -0.2f);
		go = gameObject.transform.FindChild ("container").FindChild ("pa_card");
		go.transform.localPosition = new Vector3 (4.36f, -3.01f, -0.3f);
		go = gameObject.transform.FindChild ("container").FindChild ("ca_card");
		go.transform.localPosition = new Vector3 (1.96f, -0.51f, -0.4f);

		go = gameObject.transform.FindChild ("container").FindChild ("hand");
		// Only the hand's tween carries the callback that continues to startFlyCard.
		LeanTween.moveLocal (go.gameObject, new Vector3 (-0.41f, -3.2f, -1.05f), 1.5f * animationCoef).setOnComplete (startFlyCard); 

		go = gameObject.transform.FindChild ("container").FindChild ("backSpr").FindChild ("ck_card");
		// Hides the face card that the backSpr flip in startFlyCard will reveal.
		go.localScale = new Vector3 (0, 0.197842f, 1);
	}

	void Update ()
	{
		// Lifts each label 0.01 units per frame while its counter is nonzero.
		if (cokefT != 0) {
			RightText.transform.localPosition = new Vector3 (RightText.transform.localPosition.x, RightText.transform.localPosition.y + 0.01f, RightText.transform.localPosition.z);
			cokefT--;
		}
		// Ends a count once it falls below one, so a value that stepped past zero does not keep
		// decrementing.
		if (cokefT < 1) {
			cokefT = 0;
		}
		if (cokefTSec != 0) {
			RightTextSec.transform.localPosition = new Vector3 (RightTextSec.transform.localPosition.x, RightTextSec.transform.localPosition.y + 0.01f, RightTextSec.transform.localPosition.z);
			cokefTSec--;
		}
		if (cokefTSec < 1) {
			cokefTSec = 0;
		}

	}

	/// <summary>
	/// Second half of the backSpr flip, called when the back reaches zero width. Widening ck_card
	/// over the same 0.3 s makes the card appear to turn over.
	/// </summary>
	void onCompleteflipToVisible (object e)
	{
		Transform go = gameObject.transform.FindChild ("container").FindChild ("backSpr").FindChild ("ck_card");
		LeanTween.scaleX (go.gameObject, 0.197842f, 0.3f).setEase (LeanTweenType.easeOutQuad);   
	}

	/// <summary>
	/// Second half of the backSpr2 flip, revealing cq_card.
	/// </summary>
	void onCompleteflipToVisibleSec (object e)
	{
		Transform go = gameObject.transform.FindChild ("container").FindChild ("backSpr2").FindChild ("cq_card");
		LeanTween.scaleX (go.gameObject, 0.197842f, 0.3f).setEase (LeanTweenType.easeOutQuad);   
	}

	/// <summary>
	/// Second half of the backSpr3 flip, revealing the ca_card nested under backSpr3.
	/// </summary>
	void onCompleteflipToVisibleThird (object e)
	{
		Transform go = gameObject.transform.FindChild ("container").FindChild ("backSpr3").FindChild ("ca_card");
		LeanTween.scaleX (go.gameObject, 0.197842f, 0.3f).setEase (LeanTweenType.easeOutQuad);   
	}

	/// <summary>
	/// Second half of the backSpr4 flip, revealing x5_card, which startFlyCardSec narrowed to zero.
	/// </summary>
	void onCompleteflipToVisibleFourth (object e)
	{
		Transform go = gameObject.transform.FindChild ("container").FindChild ("backSpr4").FindChild ("x5_card");
		LeanTween.scaleX (go.gameObject, 0.197842f, 0.3f).setEase (LeanTweenType.easeOutQuad);   
	}
}
