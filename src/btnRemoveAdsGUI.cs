/*
 * On click, plays the click sound and, only if the local user is authenticated, reports a score of
 * 117 to the leaderboard id in Consts.ANDROID_LEADERBOARD; a failed report is logged.
 */
using UnityEngine;


public class btnRemoveAdsGUI : MonoBehaviour
{
	private void Callback(bool result) 
	{
		if(result) 
		{
		} 
		else 
		{
			Debug.Log("natve score submit failed");
		}
	}
	public void startClick()
	{
		GameObject.Find("Main Camera").GetComponent<MinigameScript>().PlaySoundClick();
		if (Social.localUser.authenticated == true)
		{
			string currency = string.Empty;
			currency = Consts.ANDROID_LEADERBOARD;
			Social.Active.ReportScore(117, currency, Callback);
		}
	}

	
	void Callback(FBResult result) {}
}
