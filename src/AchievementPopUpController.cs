/*
 * Slides an achievement pop-up down into view each time it is enabled, holds it for TimeToShow
 * seconds, then slides it back up and destroys it.
 */
using UnityEngine;

public class AchievementPopUpController : MonoBehaviour
{
    public UISprite Icon;
    public UILabel Title;
    public UILabel Description;
    public UISprite Background;
    public float TimeToShow;

    void OnEnable()
    {
        // Resets the pop-up to its start height each time, so a re-enabled pop-up animates from
        // the top again.
        transform.localPosition = new Vector3(0f, 850f, 0f);
        Show();
    }

    public void Show()
    {
        LeanTween.moveLocalY(gameObject, 580f, 1f).setEase(LeanTweenType.easeOutCubic).setOnComplete(() =>
        {
            // Hide is scheduled only after the slide-in ends, so TimeToShow counts from when the
            // pop-up is fully shown.
            Invoke("Hide", TimeToShow);
        });
    }

    public void Hide()
    {
        LeanTween.moveLocalY(gameObject, 850f, 1f).setEase(LeanTweenType.easeInCubic).setOnComplete(() =>
        {
            Destroy(gameObject);
        });
    }
}
