/// <summary>
/// Events are static so subscribers need no instance, but raising goes through an instance such as
/// GameManager's EventManager. Subscribers must unsubscribe, or the static events keep them
/// reachable.
/// </summary>
public class EventManager
{
    public static event EventController.MethodContainer OnLeaderboardChangeEvent;
    public static event EventController.MethodContainer OnShowAdsEvent;
    public static event EventController.MethodContainer OnHideAdsEvent;
    public static event EventController.MethodContainer OnLeaderboardRankUpdatedEvent;
    public static event EventController.MethodContainer OnScreenResolutionChangedEvent;
    public static event EventController.MethodContainer OnStartLeaderboardUpdateEvent;
    public static event EventController.MethodContainer OnStopLeaderboardUpdateEvent;
    
public static event EventController.MethodContainer OnShowOptionEvent;
    public static event EventController.MethodContainer OnHideOptionEvent;
    public static event EventController.MethodContainer OnLeaderboardStartLoadEvent;
    public static event EventController.MethodContainer OnLeaderboardStopLoadEvent;

    /// <summary>
    /// The null check skips raising when nobody listens. Every argument defaults to null, so
    /// handlers must cope with a null EventData.
    /// </summary>
    public void CallOnLeaderboardChangeEvent(EventData ob = null) { if (OnLeaderboardChangeEvent != null) { OnLeaderboardChangeEvent(ob); } }
    public void CallOnShowAdsEvent(EventData ob = null) { if (OnShowAdsEvent != null) { OnShowAdsEvent(ob); } }
    public void CallOnHideAdsEvent(EventData ob = null) { if (OnHideAdsEvent != null) { OnHideAdsEvent(ob); } }
    public void CallOnLeaderboardRankUpdatedEvent(EventData ob = null) { if (OnLeaderboardRankUpdatedEvent != null) { OnLeaderboardRankUpdatedEvent(ob); } }
    public void CallOnScreenResolutionChangedEvent(EventData ob = null) { if (OnScreenResolutionChangedEvent != null) { OnScreenResolutionChangedEvent(ob); } }
    public void CallOnStartLeaderboardUpdateEvent(EventData ob = null) { if (OnStartLeaderboardUpdateEvent != null) { OnStartLeaderboardUpdateEvent(ob); } }
    public void CallOnStopLeaderboardUpdateEvent(EventData ob = null) { if (OnStopLeaderboardUpdateEvent != null) { OnStopLeaderboardUpdateEvent(ob); } }

    public void CallOnShowOptionEvent(EventData ob = null) { if (OnShowOptionEvent != null) { OnShowOptionEvent(ob); } }
    /// <summary>
    /// Raises OnHideOptionEvent.
    /// </summary>
    public void CallOnHideEvent(EventData ob = null) { if (OnHideOptionEvent != null) { OnHideOptionEvent(ob); } }
    public void CallOnLeaderboardStartLoadEvent(EventData ob = null) { if (OnLeaderboardStartLoadEvent != null) { OnLeaderboardStartLoadEvent(ob); } }
    public void CallOnLeaderboardStopLoadEvent(EventData ob = null) { if (OnLeaderboardStopLoadEvent != null) { OnLeaderboardStopLoadEvent(ob); } }
}
