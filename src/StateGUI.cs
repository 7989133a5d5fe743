/// <summary>
/// Holds one lazily created shared instance with two kinds of UI state. The first is a menu tween
/// lock that callers set with lockTween, test with getStateTween and release with completeTween.
/// The second is a tutorial flag, read from PlayerPrefs on mobile or from the current profile
/// elsewhere. Once stopNeedShowTutorial runs, the flag stays false for the rest of the session.
/// </summary>
public class StateGUI 
{
	private  bool isMenuTweening ;
	private bool _needShowTutorial;
	private bool _stopNeedShowTutorial;

	public StateGUI()
	{
		_stopNeedShowTutorial = false;
		_needShowTutorial = false;
	}

	private static StateGUI _instance = null;
	public static StateGUI Instance
	{
		get {
			if(_instance==null)
			{
				_instance = new StateGUI();
			}
			return _instance;
		}
	}


	public void stopNeedShowTutorial()
	{
		_needShowTutorial= false;
		_stopNeedShowTutorial = true;
	
		// Mobile stores the choice as the string "false" in PlayerPrefs, while other platforms
		// store it on the current profile.
		if(UnityEngine.Application.isMobilePlatform )
		{
			UnityEngine.PlayerPrefs.SetString("needShowTutorial","false");
		}
		else
		{
			Profile.ProfileManager.Instance.currentProfile().NeedShowTutorial = false  ;	
		}

	}
	public void startNeedShowTutorial()
	{
		// After a stop, a later load cannot switch the tutorial back on during this session.
		if(_stopNeedShowTutorial)
		{
			return;
		}
		bool needShowTutorial ;	
		if(UnityEngine.Application.isMobilePlatform )
		{
			 // Any stored value other than exactly "false", including a missing key, means the
			 // tutorial is shown.
			 needShowTutorial =  (UnityEngine.PlayerPrefs.GetString( "needShowTutorial" ) == "false"  )?false:true;		
		}
		else
		{		 needShowTutorial = Profile.ProfileManager.Instance.currentProfile().NeedShowTutorial ;		}

		if(needShowTutorial) {
			_needShowTutorial = true;
		} else {
			_needShowTutorial = false;
		}
	}
	
	public bool needShowTutorial() {
		return _needShowTutorial;
	}
	
	/// <summary>
	/// The string argument is ignored, so any caller simply sets the shared lock.
	/// </summary>
	public  void lockTween(string str)
	{
		isMenuTweening = true;
	}
	public bool getStateTween()
	{
		return isMenuTweening;
	}
	public  void completeTween(  )
	{
		isMenuTweening = false;
	}
}
