/*
 * Keeps the real fullscreen state, the profile's Fullscreen value and a toggle widget in step on
 * non-mobile platforms. The profile stores 1 for fullscreen and 2 for windowed, and a value of 0
 * is also read as fullscreen at start. Changes arrive in two ways: from the toggle, through
 * Update, and from the actual screen state, through CheckState, which is polled every 0.1 seconds.
 * Both lead to setFullscreenToggle, which applies the design resolution, writes the profile,
 * raises the resolution-changed event and updates the toggle.
 */
using UnityEngine;
using Profile;


public class btnFullscreenOnOffGUI : MonoBehaviour
{
	public GameObject toggle;
	/// <summary>
	/// Holds the last applied state; Update compares the toggle against it to detect a change made
	/// by the user.
	/// </summary>
	private bool isToggleCashe;
	


	void Start()
	{
		if (!Application.isMobilePlatform)
		{
			if ((ProfileManager.Instance.currentProfile().Fullscreen == 1) ||
			    (ProfileManager.Instance.currentProfile().Fullscreen == 0))
			{
				isToggleCashe = true;
			}
			else
			{
				isToggleCashe = false;
			}
			setFullscreenToggle(isToggleCashe);
			InvokeRepeating("CheckState", 0.1f, 0.1f);
		}
	}


	public void startClick()
	{
		throw new UnityException();
	}

	public void setFullscreenToggle(bool newToggle)
	{
		if(Application.isMobilePlatform)
		{
			return;
		}

		if(!newToggle)
		{
			Screen.SetResolution((int)UIConsts.DESIGN_RESOLUTION.x, (int)UIConsts.DESIGN_RESOLUTION.y, false);
			ProfileManager.Instance.currentProfile().Fullscreen = 2;
			isToggleCashe = false;
			GameManager.Instance.EventManager.CallOnScreenResolutionChangedEvent(new EventData("OnScreenResolutionChangedEvent"));
		}
		else
		{
			Screen.SetResolution((int)UIConsts.DESIGN_RESOLUTION.x, (int)UIConsts.DESIGN_RESOLUTION.y, true);
			ProfileManager.Instance.currentProfile().Fullscreen = 1;
			isToggleCashe = true;
			GameManager.Instance.EventManager.CallOnScreenResolutionChangedEvent(new EventData("OnScreenResolutionChangedEvent"));
		}
		// Setting the widget to the cached value stops Update from seeing a mismatch and calling
		// this method again.
		toggle.GetComponent<toggle_modGUI>().setToggle(isToggleCashe);

		if(!this.enabled)
		{
			this.enabled = true;
		}
	}


	void Update()
	{
		if (!Application.isMobilePlatform)
		{
			if (toggle.GetComponent<toggle_modGUI>().isToggle != isToggleCashe)
			{
				setFullscreenToggle(toggle.GetComponent<toggle_modGUI>().isToggle);
			}
		}
	}


	void CheckState()
	{
		if(Screen.fullScreen != toggle.GetComponent<toggle_modGUI>().isToggle)
		{
			setFullscreenToggle(Screen.fullScreen);
		}
	}
}
