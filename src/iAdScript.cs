/*
 * A MonoBehaviour whose Start and banner callbacks are empty and do nothing.
 */
using UnityEngine;

public class iAdScript : MonoBehaviour {

	void Start () {
	}
	
	void OnBannerClicked()
	{
	}
	
	void OnBannerLoaded()
	{
	}
}
