/*
 * Turns music on or off when its toggle widget changes, storing 1 for on and 2 for off. On mobile
 * the value goes to the PlayerPrefs key "music"; on other platforms it goes to the current
 * profile. Update checks the toggle against the cached state every frame and calls setMusicToggle
 * when they differ. That method updates the cache and sets the toggle back to it, so each change
 * is handled once.
 */
using UnityEngine;


public class btnMusicOnOffGUI : MonoBehaviour
{
	public GameObject toggle;
	private bool isToggleCashe;


	public void startClick()
	{
		throw new UnityException();
	}

	public void setMusicToggle(bool newToggle)
	{

		if(!newToggle)
		{
			Sound.SoundManager.Instance.stopMusic();
			if (Application.isMobilePlatform)
			{
				PlayerPrefs.SetInt("music", 2);
			}
			else
			{
				Profile.ProfileManager.Instance.currentProfile().Music = 2;
			}
			isToggleCashe = false;
		}
		else
		{
			Sound.SoundManager.Instance.playMusic();
			if (Application.isMobilePlatform)
			{
				PlayerPrefs.SetInt("music", 1);
			}
			else
			{
				Profile.ProfileManager.Instance.currentProfile().Music = 1;
			}
			isToggleCashe = true;
		}
		toggle.GetComponent<toggle_modGUI>().setToggle(isToggleCashe);

		if(!this.enabled)
		{
			this.enabled = true;
		}
	}

	void Update()
	{
		if (toggle.GetComponent<toggle_modGUI>().isToggle != isToggleCashe)
		{
			setMusicToggle(toggle.GetComponent<toggle_modGUI>().isToggle);
		}
	}
}
