/*
 * Posts a fixed high-score message to the Facebook feed when clicked. On platforms that are not
 * mobile, the button switches itself off in Start.
 */
using UnityEngine;

using Facebook;

public class summ_ShareButton : MonoBehaviour
{
	
	public GameObject m_summaryRoot;
	private summaryRoot m_scriptRoot;
	
	
	// Use this for initialization
	void Start ()
	{
		m_scriptRoot = m_summaryRoot.GetComponent<summaryRoot>();
		if (!Application.isMobilePlatform)
		{
			this.gameObject.SetActive(false);
		}
	}	
	
	public void OnClick()
	{
		// Check if the person is logged in
		if (!FB.IsLoggedIn)
		{
			Profile.ProfileManager.Instance.facebookLogIn(null);
		}
		
		string description = "I just posted a new high score! Try to beat me!";
		string link = Consts.FACEBOOK_APP_URL;
		
		// The app URL is the link, the app name is passed twice along with the app image, empty
		// strings and null fill the remaining arguments, and LogCallback logs the response text.
		FB.Feed(
			string.Empty,
			link,
			Consts.FACEBOOK_APP_NAME,
			Consts.FACEBOOK_APP_NAME,
			description,
			Consts.FACEBOOK_APP_IMAGE,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			null,
			LogCallback
			);
	}
	
	void LogCallback(FBResult result)
	{
		Debug.Log( "Callback feed=" + result.Text);
	}
}
