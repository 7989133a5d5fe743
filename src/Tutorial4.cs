/*
 * Loops a one-match card demonstration under "container" that ends with a losing message. After a
 * one-second pause the coroutine puts the cards and the hand back at fixed spots and slides the
 * hand to the right-hand column. The hand's arrival runs startFlyCard, which fades in the "popUp"
 * texts with a +5 label and sends five cards off to x 12.95 while shrinking them. The last card to
 * land calls looseShow, which shows the localized "LooseText" in "popUp2" and schedules
 * resetTutorialInt half a second later. The cycle therefore repeats while the object stays active,
 * and Update lifts the +5 label frame by frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Tutorial4 : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Starts the first cycle only; later cycles are scheduled by the Invoke in looseShow.
        resetTutorialInt();
    }

    /// <summary>
    /// Runs when the hand reaches the column, as the completion callback of the hand tween in
    /// resetTutorial.
    /// </summary>
    void startFlyCard()
    {
        // popUp
        gameObject.transform.FindChild("container").FindChild("popUp").FindChild("LeftText").gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
        gameObject.transform.FindChild("container").FindChild("popUp").FindChild("LeftText").gameObject.GetComponent<TweenAlpha>().enabled = true;
        // ResetToBeginning before PlayForward replays the fade from its start on every cycle.
        gameObject.transform.FindChild("container").FindChild("popUp").FindChild("LeftText").gameObject.GetComponent<TweenAlpha>().PlayForward();

        gameObject.transform.FindChild("container").FindChild("popUp").FindChild("RightText").gameObject.SetActive(true);
        gameObject.transform.FindChild("container").FindChild("popUp").FindChild("RightText").gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
        gameObject.transform.FindChild("container").FindChild("popUp").FindChild("RightText").gameObject.GetComponent<TweenAlpha>().enabled = true;
        gameObject.transform.FindChild("container").FindChild("popUp").FindChild("RightText").gameObject.GetComponent<TweenAlpha>().PlayForward();

        gameObject.transform.FindChild("container").FindChild("popUp").FindChild("RightText").gameObject.GetComponent<UILabel>().text = TextManager.GetText("popupCombin_1") + " +5";

        // The popup is placed at y -2.167651; its x and z are read back unchanged.
        gameObject.transform.FindChild("container").FindChild("popUp").gameObject.transform.localPosition = new Vector3(gameObject.transform.FindChild("container").FindChild("popUp").gameObject.transform.localPosition.x, -2.167651f, transform.FindChild("container").FindChild("popUp").gameObject.transform.localPosition.z);

        RightText = gameObject.transform.FindChild("container").FindChild("popUp").FindChild("RightText").gameObject;
        // The label goes back to y 0 because Update lifts it 0.01 per frame; without this it would
        // start higher each cycle.
        RightText.transform.localPosition = new Vector3(RightText.transform.localPosition.x, 0, RightText.transform.localPosition.z);


        // 90 frames × 0.01 lifts RightText 0.9 units.
        cokefT = 90;
        // End

        int delay = -1;

        // delay starts at -1, so the first card has no start delay and lands at y -6.583, z -0.50.
        // bk_card, at delay 3, lands at y -8.183, z -0.54 after a 0.2 s start. Each flight lasts
        // 1.3 × animationCoef, which is 0.26 s at 0.2.
        Transform card = gameObject.transform.FindChild("container").FindChild("c2_card");

        LeanTween.moveLocal(card.gameObject, new Vector3(12.95f, -6.583f - 0.4f * (delay + 1), -0.51f - 0.01f*delay), 1.3f * animationCoef).setDelay(0.05f * (delay + 1));
        // The scale tween lasts 2.5 s and ignores animationCoef, so cards keep shrinking well
        // after they land.
        LeanTween.scale(card.gameObject, new Vector3(0.9f, 0.95f, 1), 2.5f);
        delay++;

        card = gameObject.transform.FindChild("container").FindChild("p2_card");
        LeanTween.moveLocal(card.gameObject, new Vector3(12.95f, -6.583f - 0.4f * (delay + 1), -0.51f - 0.01f * delay), 1.3f * animationCoef).setDelay(0.05f * (delay + 1));
        LeanTween.scale(card.gameObject, new Vector3(0.9f, 0.95f, 1), 2.5f);
        delay++;
        
        card = gameObject.transform.FindChild("container").FindChild("p10_card");
        LeanTween.moveLocal(card.gameObject, new Vector3(12.95f, -6.583f - 0.4f * (delay + 1), -0.51f - 0.01f * delay), 1.3f * animationCoef).setDelay(0.05f * (delay + 1));
        LeanTween.scale(card.gameObject, new Vector3(0.9f, 0.95f, 1), 2.5f);
        delay++;

        card = gameObject.transform.FindChild("container").FindChild("ck_card");
        LeanTween.moveLocal(card.gameObject, new Vector3(12.95f, -6.583f - 0.4f * (delay + 1), -0.51f - 0.01f * delay), 1.3f * animationCoef).setDelay(0.05f * (delay + 1));
        LeanTween.scale(card.gameObject, new Vector3(0.9f, 0.95f, 1), 2.5f);
        delay++;

        card = gameObject.transform.FindChild("container").FindChild("bk_card");
        // bk_card starts last, so its landing calls looseShow.
        LeanTween.moveLocal(card.gameObject, new Vector3(12.95f, -6.583f - 0.4f * (delay + 1), -0.51f - 0.01f * delay), 1.3f * animationCoef).setDelay(0.05f * (delay + 1)).setOnComplete(looseShow);
        LeanTween.scale(card.gameObject, new Vector3(0.9f, 0.95f, 1), 2.5f);

        // Green ball
        gameObject.transform.FindChild("container").FindChild("twopairs_task").FindChild("tickgreen").gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows the losing message and schedules the next cycle.
    /// </summary>
    void looseShow()
    {
        gameObject.transform.FindChild("container").FindChild("popUp2").FindChild("RightText").gameObject.SetActive(true);
        gameObject.transform.FindChild("container").FindChild("popUp2").FindChild("RightText").gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
        gameObject.transform.FindChild("container").FindChild("popUp2").FindChild("RightText").gameObject.GetComponent<TweenAlpha>().enabled = true;
        gameObject.transform.FindChild("container").FindChild("popUp2").FindChild("RightText").gameObject.GetComponent<TweenAlpha>().PlayForward();

        gameObject.transform.FindChild("container").FindChild("popUp2").FindChild("RightText").gameObject.GetComponent<UILabel>().text = TextManager.GetText("LooseText");

        // popUp2 is moved to y -2.5, keeping its x and z.
        gameObject.transform.FindChild("container").FindChild("popUp2").gameObject.transform.localPosition = new Vector3(gameObject.transform.FindChild("container").FindChild("popUp2").gameObject.transform.localPosition.x, -2.5f, transform.FindChild("container").FindChild("popUp2").gameObject.transform.localPosition.z);

        RightTextSec = gameObject.transform.FindChild("container").FindChild("popUp2").FindChild("RightText").gameObject;
        RightTextSec.transform.localPosition = new Vector3(RightTextSec.transform.localPosition.x, 0, RightTextSec.transform.localPosition.z);


        // Update only counts this down; RightTextSec stays where the line above placed it.
        cokefTSec = 500;

        // The call is made by method name after 0.5 s. resetTutorialInt then waits one more
        // second, so the message stays about 1.5 s before the cards snap back.
        Invoke("resetTutorialInt", 0.5f);
    }

    /// <summary>
    /// Multiplier for the hand and card move durations only; the 2.5 s scales and the fades are not
    /// affected.
    /// </summary>
    public float animationCoef = 0.2f;

    void resetTutorialInt()
    {
        // The check ends the loop once the tutorial is inactive, since Unity will not start a
        // coroutine on an inactive object.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine("resetTutorial");
            transform.Find("container").Find("description_txt").GetComponent<UILabel>().text = MinigameBase.GetText("helpTextDown2_full");
        }
    }

    IEnumerator resetTutorial()
    {
        // The pause leaves the finished pile and message on screen before the reset.
        yield return new WaitForSeconds(1f);
        // Right cards
        Transform go = gameObject.transform.FindChild("container").FindChild("bk_card");
        // The right-hand column is rebuilt 0.8 apart in y, with z from -0.51 to -0.54. bk_card
        // starts beside it at x -2.8.
        go.transform.localPosition = new Vector3(-2.8f, 0, -0.55f);
        go = gameObject.transform.FindChild("container").FindChild("c2_card");
        go.transform.localPosition = new Vector3(-0.41f, 0, -0.51f);
        go = gameObject.transform.FindChild("container").FindChild("p2_card");
        go.transform.localPosition = new Vector3(-0.41f, -0.8f, -0.52f);
        go = gameObject.transform.FindChild("container").FindChild("p10_card");
        go.transform.localPosition = new Vector3(-0.41f, -1.6f, -0.53f);
        go = gameObject.transform.FindChild("container").FindChild("ck_card");
        go.transform.localPosition = new Vector3(-0.41f, -2.4f, -0.54f);         

        go = gameObject.transform.FindChild("container").FindChild("hand");
        go.transform.localPosition = new Vector3(-2.8f, 0, go.transform.localPosition.z);

        gameObject.transform.FindChild("container").FindChild("twopairs_task").FindChild("tickgreen").gameObject.SetActive(false);

        go = gameObject.transform.FindChild("container").FindChild("bk_card");
        // bk_card slides in under ck_card, from y -2.4 to -3.2, while the hand travels beside it.
        LeanTween.moveLocal(go.gameObject, new Vector3(-0.41f, -3.2f, -0.55f), 1.5f * animationCoef);

        // Left Cards
        go = gameObject.transform.FindChild("container").FindChild("ca_card");
        go.transform.localPosition = new Vector3(1.96f, 0f, -0.4f);

        go = gameObject.transform.FindChild("container").FindChild("hand");
        // The hand's arrival, after 1.5 × animationCoef seconds, runs startFlyCard.
        LeanTween.moveLocal(go.gameObject, new Vector3(-0.41f, -3.2f, -1.05f), 1.5f * animationCoef).setOnComplete(startFlyCard);

        gameObject.transform.FindChild("container").FindChild("fourofkinds_task").FindChild("tickgreen").gameObject.SetActive(false);
    }

    private int cokefT;
    private int cokefTSec;
    GameObject RightText;
    GameObject RightTextSec;

    // Update is called once per frame
    void Update()
    {
        // RightText is set in startFlyCard before cokefT becomes nonzero.
        if (cokefT != 0)
        {
            RightText.transform.localPosition = new Vector3(RightText.transform.localPosition.x, RightText.transform.localPosition.y + 0.01f, RightText.transform.localPosition.z);

            cokefT--;
        }

        // The clamp keeps the counter from going negative, which the != 0 test above would
        // otherwise treat as still running.
        if (cokefT < 1)
        {
            cokefT = 0;
        }

        //----

        if (cokefTSec != 0)
        {
            // Counts down the 500 frames set in looseShow; nothing is moved for it here.
            cokefTSec--;
        }

        if (cokefTSec < 1)
        {
            cokefTSec = 0;
        }
    }
}
