/// <summary>
/// Acts as a global event hub: every event is static, so handlers added through any reference are
/// shared by all instances. Each Call method raises its event only when at least one handler is
/// attached and passes the given data, which is null by default. Handlers run synchronously in the
/// order they were added.
/// </summary>
public class EventManager
{
    /// <summary>
    /// Static events keep their subscribers alive, so each subscriber must remove its handler when
    /// destroyed.
    /// </summary>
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
    /// Without this check, raising an event with no handlers would throw a NullReferenceException.
    /// An exception thrown by one handler stops any handlers after it from running.
    /// </summary>
    public void CallOnLeaderboardChangeEvent(EventData data = null) { if (OnLeaderboardChangeEvent != null) { OnLeaderboardChangeEvent(data); } }
    public void CallOnShowAdsEvent(EventData data = null) { if (OnShowAdsEvent != null) { OnShowAdsEvent(data); } }
    public void CallOnHideAdsEvent(EventData data = null) { if (OnHideAdsEvent != null) { OnHideAdsEvent(data); } }
    public void CallOnLeaderboardRankUpdatedEvent(EventData data = null) { if (OnLeaderboardRankUpdatedEvent != null) { OnLeaderboardRankUpdatedEvent(data); } }
    /// <summary>
    /// CameraAutoSize raises this through the GameManager singleton's instance whenever the screen
    /// mode or size changes.
    /// </summary>
    public void CallOnScreenResolutionChangedEvent(EventData data = null) { if (OnScreenResolutionChangedEvent != null) { OnScreenResolutionChangedEvent(data); } }
    public void CallOnStartLeaderboardUpdateEvent(EventData data = null) { if (OnStartLeaderboardUpdateEvent != null) { OnStartLeaderboardUpdateEvent(data); } }
    public void CallOnStopLeaderboardUpdateEvent(EventData data = null) { if (OnStopLeaderboardUpdateEvent != null) { OnStopLeaderboardUpdateEvent(data); } }

    public void CallOnShowOptionEvent(EventData data = null) { if (OnShowOptionEvent != null) { OnShowOptionEvent(data); } }
    /// <summary>
    /// Despite its name, this raises OnHideOptionEvent.
    /// </summary>
    public void CallOnHideEvent(EventData data = null) { if (OnHideOptionEvent != null) { OnHideOptionEvent(data); } }
    public void CallOnLeaderboardStartLoadEvent(EventData data = null) { if (OnLeaderboardStartLoadEvent != null) { OnLeaderboardStartLoadEvent(data); } }
    public void CallOnLeaderboardStopLoadEvent(EventData data = null) { if (OnLeaderboardStopLoadEvent != null) { OnLeaderboardStopLoadEvent(data); } }
}
