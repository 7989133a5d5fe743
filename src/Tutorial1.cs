/*
 * Loops a scripted card demonstration. After a one-second pause the coroutine puts every card back
 * at its start, then a chain of LeanTween completion callbacks runs the steps in order:
 * resetTutorial, then startMoveHand, then startSecCard, then startFlyCard. The last card's tween
 * in startFlyCard calls resetTutorialInt to begin the loop again. Every step finds its objects by
 * name under the "container" child, so renaming a child in the scene stops the chain at that step.
 * Face-down cards flip in two halves: a mainBack_card shrinks to zero width, and its completion
 * callback widens the matching face card back to 0.197842.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tutorial1 : MonoBehaviour
{
	void Start ()
	{
		resetTutorialInt ();
	}

	/// <summary>
	/// Frames left for Update to lift RightText; zero means idle. It only becomes nonzero in
	/// startFlyCard, after RightText has been assigned, so Update never reads the field while it is
	/// still null.
	/// </summary>
	float cokefT;
	GameObject RightText;

	/// <summary>
	/// Scales only hand and card movement durations. With the default 0.2, a 1.5 step lasts 0.3 s
	/// and a 1 step lasts 0.2 s. Flip durations, stagger delays and the one-second pause ignore it.
	/// Because the field is public, a value set on the component overrides this default.
	/// </summary>
	public float animationCoef = 0.2f;

	/// <summary>
	/// Runs when the first hand move ends. The hand heads to x 5.08, where resetTutorial placed
	/// b3_card, while the backSpr card starts flipping.
	/// </summary>
	void startMoveHand ()
	{
		Transform go = gameObject.transform.FindChild ("container").FindChild ("hand");
		LeanTween.moveLocal (go.gameObject, new Vector3 (5.08f, 0, -5.5f), 1.5f * animationCoef).setOnComplete (startSecCard);

		go = gameObject.transform.FindChild ("container").FindChild ("backSpr").FindChild ("mainBack_card");
		// The back is restored to full size first because the previous loop's flip left its width
		// at zero.
		go.localScale = new Vector3 (0.197842f, 0.197842f, 1);
		LeanTween.scaleX (go.gameObject, 0, 0.3f).setEase (LeanTweenType.easeOutQuad).setOnComplete (onCompleteflipToVisible);
	}

	/// <summary>
	/// b3_card and the hand travel together for the same duration, but only the card's tween
	/// carries the callback to startFlyCard.
	/// </summary>
	void startSecCard ()
	{
		Transform go = gameObject.transform.FindChild ("container").FindChild ("b3_card");
		LeanTween.moveLocal (go.gameObject, new Vector3 (2.57f, -3.54f, -1.5f), 1.5f * animationCoef).setOnComplete (startFlyCard);
		go = gameObject.transform.FindChild ("container").FindChild ("hand");
		LeanTween.moveLocal (go.gameObject, new Vector3 (2.57f, -3f, -5.5f), 1.5f * animationCoef); 
	
		go = gameObject.transform.FindChild ("container").FindChild ("backSpr3").FindChild ("ca_card");
		// ca_card is narrowed to zero here so that the backSpr3 flip in startFlyCard can reveal
		// it.
		go.localScale = new Vector3 (0, 0.197842f, 1);
	}

	void Update ()
	{
		// The lift is counted in frames, not seconds: 70 frames at 0.01 each raise the label 0.7
		// units. The distance is fixed, while the time it takes depends on frame rate.
		if (cokefT != 0) {
			RightText.transform.localPosition = new Vector3 (RightText.transform.localPosition.x, RightText.transform.localPosition.y + 0.01f, RightText.transform.localPosition.z);
			cokefT--;
		}
		// Ends the count once it falls below one, so a value that stepped past zero does not keep
		// decrementing.
		if (cokefT < 1) {
			cokefT = 0;
		}
	}

	/// <summary>
	/// Reached when b3_card lands. It flips backSpr3 and backSpr2 at the same time, replays the
	/// popup text, and sends five cards to a stack.
	/// </summary>
	void startFlyCard ()
	{
		Transform go = gameObject.transform.FindChild ("container").FindChild ("backSpr3").FindChild ("mainBack_card");
		go.localScale = new Vector3 (0.197842f, 0.197842f, 1);
		LeanTween.scaleX (go.gameObject, 0, 0.3f).setEase (LeanTweenType.easeOutQuad).setOnComplete (onCompleteflipToVisibleSec);

		gameObject.transform.FindChild ("container").FindChild ("popUp").FindChild ("RightText").gameObject.SetActive (true);
		// Calling ResetToBeginning before PlayForward makes the fade replay from its start on
		// every loop instead of staying at its end state.
		gameObject.transform.FindChild ("container").FindChild ("popUp").FindChild ("RightText").gameObject.GetComponent<TweenAlpha> ().ResetToBeginning ();
		gameObject.transform.FindChild ("container").FindChild ("popUp").FindChild ("RightText").gameObject.GetComponent<TweenAlpha> ().enabled = true;
		gameObject.transform.FindChild ("container").FindChild ("popUp").FindChild ("RightText").gameObject.GetComponent<TweenAlpha> ().PlayForward ();
		gameObject.transform.FindChild ("container").FindChild ("popUp").FindChild ("RightText").gameObject.GetComponent<UILabel> ().text = TextManager.GetText ("popupCombin_5") + " +12";

		gameObject.transform.FindChild ("container").FindChild ("popUp").gameObject.transform.localPosition = new Vector3 (gameObject.transform.FindChild ("container").FindChild ("popUp").gameObject.transform.localPosition.x, -2.167651f, gameObject.transform.FindChild ("container").FindChild ("popUp").gameObject.transform.localPosition.z);
		RightText = gameObject.transform.FindChild ("container").FindChild ("popUp").FindChild ("RightText").gameObject;
		// The label restarts at local y 0, and Update then raises it for cokefT frames.
		RightText.transform.localPosition = new Vector3 (RightText.transform.localPosition.x, 0, RightText.transform.localPosition.z);
		cokefT = 70f;

		// Stack layout: card i goes to y = -6.96 - 0.42·(i+1) and z = -0.1·i, after a delay of
		// 0.05·(i+1) s. For example, c2_card (i=0) lands at y -7.38 after 0.05 s, and b3_card
		// (i=4) lands at y -9.06, z -0.4, after 0.25 s.
		int i = 0;
		go = gameObject.transform.FindChild ("container").FindChild ("c2_card");
		LeanTween.moveLocal (go.gameObject, new Vector3 (-1.45f, -6.96f - 0.42f * (i + 1), -0.1f*i), 1f * animationCoef).setDelay (0.05f*(i+1));
		i++;
		go = gameObject.transform.FindChild ("container").FindChild ("p3_card");
		LeanTween.moveLocal (go.gameObject, new Vector3 (-1.45f, -6.96f- 0.42f * (i + 1), -0.1f * i), 1f * animationCoef).setDelay (0.05f*(i+1));
		i++;
		go = gameObject.transform.FindChild ("container").FindChild ("x2_card");
		LeanTween.moveLocal (go.gameObject, new Vector3 (-1.45f, -6.96f- 0.42f * (i + 1), -0.1f * i), 1f * animationCoef).setDelay (0.05f*(i+1));
		i++;
		go = gameObject.transform.FindChild ("container").FindChild ("b2_card");
		LeanTween.moveLocal (go.gameObject, new Vector3 (-1.45f, -6.96f- 0.42f * (i + 1), -0.1f * i), 1f * animationCoef).setDelay (0.05f*(i+1));
		i++;
		go = gameObject.transform.FindChild ("container").FindChild ("b3_card");
		// Only this card, which has the longest delay and the same duration as the others, calls
		// resetTutorialInt. The next one-second pause therefore starts only after the whole stack
		// has landed.
		LeanTween.moveLocal (go.gameObject, new Vector3 (-1.45f, -6.96f- 0.42f * (i + 1), -0.1f * i), 1f * animationCoef).setDelay (0.05f*(i+1)).setOnComplete (resetTutorialInt);

		go = gameObject.transform.FindChild ("container").FindChild ("backSpr2").FindChild ("mainBack_card");
		go.localScale = new Vector3 (0.197842f, 0.197842f, 1);
		LeanTween.scaleX (go.gameObject, 0, 0.3f).setEase (LeanTweenType.easeOutQuad).setOnComplete (onCompleteflipToVisibleThird);

		go = gameObject.transform.FindChild ("container").FindChild ("backSpr2").FindChild ("cq_card");
		go.localScale = new Vector3 (0, 0.197842f, 1);
	}

	/// <summary>
	/// StartCoroutine cannot run on an inactive object, hence the check. If the object is inactive
	/// when this is called, the loop stops, and Start, which runs only once, will not restart it.
	/// </summary>
	void resetTutorialInt ()
	{
		if (gameObject.activeInHierarchy) {
			// The coroutine is started by name, so renaming resetTutorial breaks this call without
			// any compile error.
			StartCoroutine ("resetTutorial");
			transform.Find ("container").Find ("description_txt").GetComponent<UILabel> ().text = MinigameBase.GetText ("helpTextUp1_full");
		}
	}

	IEnumerator resetTutorial ()
	{
		// Keeps the finished stack on screen for one second before everything snaps back.
		yield return new WaitForSeconds (1f);

		Transform go = gameObject.transform.FindChild ("container").FindChild ("b2_card");
		// These positions are the starting layout. The later steps tween cards away from them, so
		// each loop has to restore them here.
		go.transform.localPosition = new Vector3 (0.02f, -0.54f, -0.5f);
		go = gameObject.transform.FindChild ("container").FindChild ("c2_card");
		go.transform.localPosition = new Vector3 (2.57f, -0.54f, -0.2f);
		go = gameObject.transform.FindChild ("container").FindChild ("p3_card");
		go.transform.localPosition = new Vector3 (2.57f, -1.34f, -0.3f);
		go = gameObject.transform.FindChild ("container").FindChild ("x2_card");
		go.transform.localPosition = new Vector3 (2.57f, -2.14f, -0.4f);
		go = gameObject.transform.FindChild ("container").FindChild ("b3_card");
		go.transform.localPosition = new Vector3 (5.08f, -0.65f, -0.6f);

		go = gameObject.transform.FindChild ("container").FindChild ("hand"); 
		go.transform.localPosition = new Vector3 (0, 0, go.transform.localPosition.z);
		go = gameObject.transform.FindChild ("container").FindChild ("b2_card");
		LeanTween.moveLocal (go.gameObject, new Vector3 (2.57f, -2.94f, -0.5f), 1.5f * animationCoef); 
		go = gameObject.transform.FindChild ("container").FindChild ("hand");
		// Only the hand's tween carries the callback; b2_card's tween runs alongside it for the
		// same time.
		LeanTween.moveLocal (go.gameObject, new Vector3 (2.57f, -2.4f, -5.5f), 1.5f * animationCoef).setOnComplete (startMoveHand); 

		go = gameObject.transform.FindChild ("container").FindChild ("backSpr").FindChild ("ck_card");
		// Hides the face card that the flip in startMoveHand will reveal.
		go.localScale = new Vector3 (0, 0.197842f, 1);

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
	/// Same second half for the backSpr3 flip, revealing the ca_card nested under backSpr3.
	/// </summary>
	void onCompleteflipToVisibleSec (object e)
	{
		Transform go = gameObject.transform.FindChild ("container").FindChild ("backSpr3").FindChild ("ca_card");
		LeanTween.scaleX (go.gameObject, 0.197842f, 0.3f).setEase (LeanTweenType.easeOutQuad);   
	}

	/// <summary>
	/// Same second half for the backSpr2 flip started in startFlyCard, revealing cq_card.
	/// </summary>
	void onCompleteflipToVisibleThird (object e)
	{
		Transform go = gameObject.transform.FindChild ("container").FindChild ("backSpr2").FindChild ("cq_card");
		LeanTween.scaleX (go.gameObject, 0.197842f, 0.3f).setEase (LeanTweenType.easeOutQuad);   
	}
}
