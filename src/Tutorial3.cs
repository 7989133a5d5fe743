/*
 * Loops a scripted two-match card demonstration on child objects found by name under "container".
 * resetTutorialInt starts a coroutine that, after one second, puts the cards and the hand back at
 * fixed spots and slides the hand down to the right-hand column. From there each tween's
 * completion callback starts the next step: the first match (startFlyCard) flips a card, fades in
 * the "popUp" texts and piles five cards. The hand then moves to the left-hand column, where the
 * second match (startFlyCardSec) does the same with "popUp2", and its last card calls
 * resetTutorialInt again. Update lifts each popup's right-hand label a little every frame while
 * that popup's counter, set by the match methods, stays above zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Tutorial3 : MonoBehaviour {

    // Use this for initialization
    void Start () {
        // Starts the first cycle only; every later cycle is started by the last card tween in
        // startFlyCardSec.
        resetTutorialInt();
    }

    /// <summary>
    /// Runs when bk_card, the last card of the first pile, lands. It slides the hand to x 1.96,
    /// keeping its z, over 1.5 × animationCoef seconds (0.3 s at the default 0.2), and then calls
    /// startSecCard.
    /// </summary>
    void startMoveHandAfterFirstMatch()
    {
        Transform hand = gameObject.transform.FindChild("container").FindChild("hand");
        LeanTween.moveLocal(hand.gameObject, new Vector3(1.96f,0, hand.transform.localPosition.z), 1.5f * animationCoef).setOnComplete(startSecCard);
    }

    void startSecCard()
    {
        // Only this card's tween carries a callback, so its arrival starts the second match; the
        // hand tween below runs alongside it over the same 0.3 s.
        Transform card = gameObject.transform.FindChild("container").FindChild("ca_card");

        LeanTween.moveLocal(card.gameObject, new Vector3(4.36f, -3.8f, -0.4f), 1.5f * animationCoef).setOnComplete(startFlyCardSec);

        Transform hand = gameObject.transform.FindChild("container").FindChild("hand");
        LeanTween.moveLocal(hand.gameObject, new Vector3(4.36f, -3.2f, -1.05f), 1.5f * animationCoef);

        //---

        card = gameObject.transform.FindChild("container").FindChild("backSpr3").FindChild("ca_card");
        // This ca_card under backSpr3 is a different object from the container's ca_card above.
        // Its width is set to zero here so that onCompleteflipToVisibleThird can grow it back to
        // 0.197842 as the second half of a flip.
        card.localScale = new Vector3(0, 0.197842f, 1);
    }

    /// <summary>
    /// Second match: the same steps as startFlyCard, but with the backSpr3 and backSpr4 flips, the
    /// "popUp2" texts, a +13 label and a pile at x -1.9. It ends the cycle.
    /// </summary>
    void startFlyCardSec()
    {
        // View
        Transform card = gameObject.transform.FindChild("container").FindChild("backSpr3").FindChild("mainBack_card");
        // The back's scale is restored first because the previous cycle left its x scale at zero.
        // The back then shrinks over 0.3 s and the face under it widens, which reads as a card
        // turning over.
        card.localScale = new Vector3(0.197842f, 0.197842f, 1);
        LeanTween.scaleX(card.gameObject, 0, 0.3f).setEase(LeanTweenType.easeOutQuad).setOnComplete(onCompleteflipToVisibleThird);

        // popUp
        gameObject.transform.FindChild("container").FindChild("popUp2").FindChild("LeftText").gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
        // ResetToBeginning before PlayForward restarts the fade from its first value on every
        // cycle, not from where the last run stopped.
        gameObject.transform.FindChild("container").FindChild("popUp2").FindChild("LeftText").gameObject.GetComponent<TweenAlpha>().enabled = true;
        gameObject.transform.FindChild("container").FindChild("popUp2").FindChild("LeftText").gameObject.GetComponent<TweenAlpha>().PlayForward();

        gameObject.transform.FindChild("container").FindChild("popUp2").FindChild("RightText").gameObject.SetActive(true);
        gameObject.transform.FindChild("container").FindChild("popUp2").FindChild("RightText").gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
        gameObject.transform.FindChild("container").FindChild("popUp2").FindChild("RightText").gameObject.GetComponent<TweenAlpha>().enabled = true;
        gameObject.transform.FindChild("container").FindChild("popUp2").FindChild("RightText").gameObject.GetComponent<TweenAlpha>().PlayForward();

        // The label reads the localized "popupCombin_6" text followed by " +13".
        gameObject.transform.FindChild("container").FindChild("popUp2").FindChild("RightText").gameObject.GetComponent<UILabel>().text = TextManager.GetText("popupCombin_6") + " +13";

        // Only y changes; x and z are read back so the popup keeps them.
        gameObject.transform.FindChild("container").FindChild("popUp2").gameObject.transform.localPosition = new Vector3(gameObject.transform.FindChild("container").FindChild("popUp2").gameObject.transform.localPosition.x, -2.763641f, transform.FindChild("container").FindChild("popUp2").gameObject.transform.localPosition.z);

        RightTextSec = gameObject.transform.FindChild("container").FindChild("popUp2").FindChild("RightText").gameObject;
        // The label goes back to y 0 each cycle because Update pushes it upward; without this it
        // would start higher on every repeat.
        RightTextSec.transform.localPosition = new Vector3(RightTextSec.transform.localPosition.x, 0, RightTextSec.transform.localPosition.z);


        // Update lifts RightTextSec by 0.01 per frame while this counts down, so 500 frames raise
        // it 5 units. The rise is counted in frames, so its speed follows the frame rate.
        cokefTSec = 500;
        // End

        int delay = 0;

        // Each card lands lower and nearer in the pile and starts 0.05 s after the one before. For
        // example, delay 0 gives y = -6.329 - 0.42 = -6.749, z 0 and a 0.05 s start; delay 4
        // (ca_card) gives y = -8.429, z -0.4 and a 0.25 s start.
        card = gameObject.transform.FindChild("container").FindChild("ba_card");
        
        LeanTween.moveLocal(card.gameObject, new Vector3(-1.9f, -6.329f - 0.42f * (delay + 1), -0.1f * delay), 1.0f * animationCoef).setDelay(0.05f * (delay + 1));
        delay++;

        card = gameObject.transform.FindChild("container").FindChild("xa_card");

        LeanTween.moveLocal(card.gameObject, new Vector3(-1.9f, -6.329f - 0.42f * (delay + 1), -0.1f * delay), 1.0f * animationCoef).setDelay(0.05f * (delay + 1));
        delay++;

        card = gameObject.transform.FindChild("container").FindChild("p6_card");

        LeanTween.moveLocal(card.gameObject, new Vector3(-1.9f, -6.329f - 0.42f * (delay + 1), -0.1f * delay), 1.0f * animationCoef).setDelay(0.05f * (delay + 1));
        delay++;

        card = gameObject.transform.FindChild("container").FindChild("pa_card");

        LeanTween.moveLocal(card.gameObject, new Vector3(-1.9f, -6.329f - 0.42f * (delay + 1), -0.1f * delay), 1.0f * animationCoef).setDelay(0.05f * (delay + 1));
        delay++;

        card = gameObject.transform.FindChild("container").FindChild("ca_card");

        // ca_card is the last to start, so its landing marks the end of the pile and begins the
        // next cycle through resetTutorialInt.
        LeanTween.moveLocal(card.gameObject, new Vector3(-1.9f, -6.329f - 0.42f * (delay + 1), -0.1f * delay), 1.0f * animationCoef).setDelay(0.05f * (delay + 1)).setOnComplete(resetTutorialInt);

        // Green ball
        gameObject.transform.FindChild("container").FindChild("fourofkinds_task").FindChild("tickgreen").gameObject.SetActive(true);

        // ---------------------

        card = gameObject.transform.FindChild("container").FindChild("backSpr4").FindChild("mainBack_card");
        // Same flip as above, for backSpr4, revealing x5_card through
        // onCompleteflipToVisibleFourth.
        card.localScale = new Vector3(0.197842f, 0.197842f, 1);
        LeanTween.scaleX(card.gameObject, 0, 0.3f).setEase(LeanTweenType.easeOutQuad).setOnComplete(onCompleteflipToVisibleFourth);

        card = gameObject.transform.FindChild("container").FindChild("backSpr4").FindChild("x5_card");
        card.localScale = new Vector3(0, 0.197842f, 1);
    }

    /// <summary>
    /// First match. It runs when the hand reaches the right-hand column and flips the backSpr and
    /// backSpr2 cards. It shows the "popUp" texts with a +5 label and piles five cards at x -4.1.
    /// </summary>
    void startFlyCard()
    {
        // View
        Transform card = gameObject.transform.FindChild("container").FindChild("backSpr").FindChild("mainBack_card");
        card.localScale = new Vector3(0.197842f, 0.197842f, 1);
        // The back shrinks over 0.3 s, and onCompleteflipToVisible then widens ck_card under it.
        LeanTween.scaleX(card.gameObject, 0, 0.3f).setEase(LeanTweenType.easeOutQuad).setOnComplete(onCompleteflipToVisible);

        // popUp
        gameObject.transform.FindChild("container").FindChild("popUp").FindChild("LeftText").gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
        gameObject.transform.FindChild("container").FindChild("popUp").FindChild("LeftText").gameObject.GetComponent<TweenAlpha>().enabled = true;
        gameObject.transform.FindChild("container").FindChild("popUp").FindChild("LeftText").gameObject.GetComponent<TweenAlpha>().PlayForward();

        gameObject.transform.FindChild("container").FindChild("popUp").FindChild("RightText").gameObject.SetActive(true);
        gameObject.transform.FindChild("container").FindChild("popUp").FindChild("RightText").gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
        gameObject.transform.FindChild("container").FindChild("popUp").FindChild("RightText").gameObject.GetComponent<TweenAlpha>().enabled = true;
        gameObject.transform.FindChild("container").FindChild("popUp").FindChild("RightText").gameObject.GetComponent<TweenAlpha>().PlayForward();

        // The label reads the localized "popupCombin_1" text followed by " +5".
        gameObject.transform.FindChild("container").FindChild("popUp").FindChild("RightText").gameObject.GetComponent<UILabel>().text = TextManager.GetText("popupCombin_1") + " +5";

        gameObject.transform.FindChild("container").FindChild("popUp").gameObject.transform.localPosition = new Vector3(gameObject.transform.FindChild("container").FindChild("popUp").gameObject.transform.localPosition.x, -2.763641f, transform.FindChild("container").FindChild("popUp").gameObject.transform.localPosition.z);

        RightText = gameObject.transform.FindChild("container").FindChild("popUp").FindChild("RightText").gameObject;
        RightText.transform.localPosition = new Vector3(RightText.transform.localPosition.x, 0, RightText.transform.localPosition.z);


        // 90 frames × 0.01 lifts RightText 0.9 units in Update.
        cokefT = 90;
        // End


        int delay = 0;

        // Same pile formula as the second match, but at x -4.1. bk_card, at delay 4, lands at y
        // -8.429 after a 0.25 s start.
        card = gameObject.transform.FindChild("container").FindChild("c2_card");
        
        LeanTween.moveLocal(card.gameObject, new Vector3(-4.1f, -6.329f - 0.42f * (delay + 1), -0.1f * delay), 1.0f * animationCoef).setDelay(0.05f * (delay + 1));
        delay++;

        card = gameObject.transform.FindChild("container").FindChild("p2_card");

        LeanTween.moveLocal(card.gameObject, new Vector3(-4.1f, -6.329f - 0.42f * (delay + 1), -0.1f * delay), 1.0f * animationCoef).setDelay(0.05f * (delay + 1));
        delay++;

        card = gameObject.transform.FindChild("container").FindChild("p10_card");

        LeanTween.moveLocal(card.gameObject, new Vector3(-4.1f, -6.329f - 0.42f * (delay + 1), -0.1f * delay), 1.0f * animationCoef).setDelay(0.05f * (delay + 1));
        delay++;

        card = gameObject.transform.FindChild("container").FindChild("ck_card");

        LeanTween.moveLocal(card.gameObject, new Vector3(-4.1f, -6.329f - 0.42f * (delay + 1), -0.1f * delay), 1.0f * animationCoef).setDelay(0.05f * (delay + 1));
        delay++;

        card = gameObject.transform.FindChild("container").FindChild("bk_card");

        // bk_card starts last; its landing moves the hand on through startMoveHandAfterFirstMatch.
        LeanTween.moveLocal(card.gameObject, new Vector3(-4.1f, -6.329f - 0.42f * (delay + 1), -0.1f * delay), 1.0f * animationCoef).setDelay(0.05f * (delay + 1)).setOnComplete(startMoveHandAfterFirstMatch);

        // Green ball
        gameObject.transform.FindChild("container").FindChild("twopairs_task").FindChild("tickgreen").gameObject.SetActive(true);

        // ---------------------

        card = gameObject.transform.FindChild("container").FindChild("backSpr2").FindChild("mainBack_card");
        card.localScale = new Vector3(0.197842f, 0.197842f, 1);
        // The second flip in this match runs at the same time as the first, and
        // onCompleteflipToVisibleSec reveals cq_card.
        LeanTween.scaleX(card.gameObject, 0, 0.3f).setEase(LeanTweenType.easeOutQuad).setOnComplete(onCompleteflipToVisibleSec);

        card = gameObject.transform.FindChild("container").FindChild("backSpr2").FindChild("cq_card");
        card.localScale = new Vector3(0, 0.197842f, 1);
    }

    /// <summary>
    /// Multiplier for the hand and card move durations; at 0.2 a base of 1.5 lasts 0.3 s. The 0.3 s
    /// flips, the 2.5 s scales and the TweenAlpha fades do not use it.
    /// </summary>
    public float animationCoef = 0.2f;

    void resetTutorialInt()
    {
        // The check stops the loop once the tutorial is inactive, since Unity will not start a
        // coroutine on an inactive object.
        if (gameObject.activeInHierarchy)
        {
            // The coroutine is started by its name string, so renaming resetTutorial also means
            // changing this string.
            StartCoroutine("resetTutorial");
            transform.Find("container").Find("description_txt").GetComponent<UILabel>().text = MinigameBase.GetText("helpTextUp2_full");
        }
    }

    IEnumerator resetTutorial()
    {
        // The one-second pause leaves the finished piles and popups on screen before everything
        // snaps back.
        yield return new WaitForSeconds(1f);
        // Right cards
        Transform go = gameObject.transform.FindChild("container").FindChild("bk_card");
        // The right-hand column is rebuilt 0.8 apart in y, each card 0.1 nearer in z. bk_card
        // starts beside it at x -2.8.
        go.transform.localPosition = new Vector3(-2.8f, -0.51f, -0.4f);
        go = gameObject.transform.FindChild("container").FindChild("c2_card");
        go.transform.localPosition = new Vector3(-0.41f, -0.51f, 0);
        go = gameObject.transform.FindChild("container").FindChild("p2_card");
        go.transform.localPosition = new Vector3(-0.41f, -1.3f, -0.1f);
        go = gameObject.transform.FindChild("container").FindChild("p10_card");
        go.transform.localPosition = new Vector3(-0.41f, -2.1f, -0.2f);
        go = gameObject.transform.FindChild("container").FindChild("ck_card");
        go.transform.localPosition = new Vector3(-0.41f, -2.9f, -0.3f);    

        go = gameObject.transform.FindChild("container").FindChild("hand");
        // The hand goes back to its start, keeping its z.
        go.transform.localPosition = new Vector3(-2.8f, 0, go.transform.localPosition.z);

        gameObject.transform.FindChild("container").FindChild("twopairs_task").FindChild("tickgreen").gameObject.SetActive(false);

        go = gameObject.transform.FindChild("container").FindChild("bk_card");
        // bk_card slides in under ck_card, from y -2.9 to -3.7, while the hand travels down beside
        // it.
        LeanTween.moveLocal(go.gameObject, new Vector3(-0.41f,-3.7f, -0.4f), 1.5f * animationCoef);

        // Left Cards
        go = gameObject.transform.FindChild("container").FindChild("ba_card");
        go.transform.localPosition = new Vector3(4.36f, -0.61f, 0);
        go = gameObject.transform.FindChild("container").FindChild("xa_card");
        go.transform.localPosition = new Vector3(4.36f, -1.4f, -0.1f);
        go = gameObject.transform.FindChild("container").FindChild("p6_card");
        go.transform.localPosition = new Vector3(4.36f, -2.2f, -0.2f);
        go = gameObject.transform.FindChild("container").FindChild("pa_card");
        go.transform.localPosition = new Vector3(4.36f, -3f, -0.3f);
        go = gameObject.transform.FindChild("container").FindChild("ca_card");
        // ca_card waits at x 1.96, where the hand picks it up in startMoveHandAfterFirstMatch.
        go.transform.localPosition = new Vector3(1.96f, -0.61f, -0.4f);

        go = gameObject.transform.FindChild("container").FindChild("hand");
        // When the hand arrives, startFlyCard runs and the chain of tween callbacks begins.
        LeanTween.moveLocal(go.gameObject, new Vector3(-0.41f, -3.2f, -1.05f), 1.5f * animationCoef).setOnComplete(startFlyCard);

        gameObject.transform.FindChild("container").FindChild("fourofkinds_task").FindChild("tickgreen").gameObject.SetActive(false);

        go = gameObject.transform.FindChild("container").FindChild("backSpr").FindChild("ck_card");
        // The face under backSpr gets zero width so the coming flip can reveal it.
        go.localScale = new Vector3(0, 0.197842f, 1);
    }

    /// <summary>
    /// Frames left in the rise of each popup's right label; zero means the label is still.
    /// </summary>
    private int cokefT;
    private int cokefTSec;
    GameObject RightText;
    GameObject RightTextSec;

    // Update is called once per frame
    void Update () {
        // RightText is assigned in startFlyCard just before cokefT is set, so it is present
        // whenever this branch runs.
        if (cokefT != 0)
        {
            RightText.transform.localPosition = new Vector3(RightText.transform.localPosition.x, RightText.transform.localPosition.y + 0.01f, RightText.transform.localPosition.z);

            cokefT--;
        }

        // Keeps the counter from going below zero. Because the test above is != 0, a negative
        // value would otherwise keep the label moving.
        if (cokefT < 1)
        {
            cokefT = 0;
        }

        //----

        if (cokefTSec != 0)
        {
            RightTextSec.transform.localPosition = new Vector3(RightTextSec.transform.localPosition.x, RightTextSec.transform.localPosition.y + 0.01f, RightTextSec.transform.localPosition.z);

            cokefTSec--;
        }

        if (cokefTSec < 1)
        {
            cokefTSec = 0;
        }
    }

    /// <summary>
    /// Second half of the backSpr flip: it grows ck_card from zero width back to 0.197842 over 0.3
    /// s with the same ease.
    /// </summary>
    void onCompleteflipToVisible(object e)
    {
        Transform card = gameObject.transform.FindChild("container").FindChild("backSpr").FindChild("ck_card");
        LeanTween.scaleX(card.gameObject, 0.197842f, 0.3f).setEase(LeanTweenType.easeOutQuad);
    }

    /// <summary>
    /// Reveals cq_card for the backSpr2 flip.
    /// </summary>
    void onCompleteflipToVisibleSec(object e)
    {
        Transform card = gameObject.transform.FindChild("container").FindChild("backSpr2").FindChild("cq_card");
        LeanTween.scaleX(card.gameObject, 0.197842f, 0.3f).setEase(LeanTweenType.easeOutQuad);
    }

    /// <summary>
    /// Reveals backSpr3's ca_card.
    /// </summary>
    void onCompleteflipToVisibleThird(object e)
    {
        Transform card = gameObject.transform.FindChild("container").FindChild("backSpr3").FindChild("ca_card");
        LeanTween.scaleX(card.gameObject, 0.197842f, 0.3f).setEase(LeanTweenType.easeOutQuad);
    }

    /// <summary>
    /// Reveals x5_card for the backSpr4 flip.
    /// </summary>
    void onCompleteflipToVisibleFourth(object e)
    {
        Transform card = gameObject.transform.FindChild("container").FindChild("backSpr4").FindChild("x5_card");
        LeanTween.scaleX(card.gameObject, 0.197842f, 0.3f).setEase(LeanTweenType.easeOutQuad);
    }
}
