/*
 * Turns sound effects on or off when its toggle widget changes, storing 1 for on and 2 for off. On
 * mobile the value goes to the PlayerPrefs key "sound"; on other platforms it goes to the current
 * profile. Update polls the toggle every frame. When it differs, setSoundToggle switches the
 * SoundManager, updates the cached state and sets the toggle back to it, so each change is handled
 * once.
 */
using UnityEngine;


public class btnSoundOnOffGUI : MonoBehaviour
{
	public GameObject toggle;
	private bool isToggleCashe;


	public void startClick()
	{
		throw new UnityException();
	}

	
	public void setSoundToggle(bool newToggle)
	{
		
		if(!newToggle)
		{
			Sound.SoundManager.Instance.soundOff();
			if (Application.isMobilePlatform)
			{
				PlayerPrefs.SetInt("sound", 2);
			}
			else
			{
				Profile.ProfileManager.Instance.currentProfile().Sound = 2;
			}
			isToggleCashe = false;
		}
		else
		{
			Sound.SoundManager.Instance.soundOn();
			if (Application.isMobilePlatform)
			{
				PlayerPrefs.SetInt("sound", 1);
			}
			else
			{
				Profile.ProfileManager.Instance.currentProfile().Sound = 1;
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
			setSoundToggle(toggle.GetComponent<toggle_modGUI>().isToggle);
			// The click is played after setSoundToggle, so turning sound on is followed by an
			// audible click.
			Sound.SoundManager.Instance.soundClick();
		}
	}
}
