/*
 * Passes a click to the profile manager's Facebook option handler and plays the click sound.
 */
using UnityEngine;
using GlobalGUI;

public class facebookLoginGUI : MonoBehaviour {

	public void startClick()
    {
        Profile.ProfileManager.Instance.optionsFacebookClick();
        GameObject.Find("Main Camera").GetComponent<MinigameScript>().PlaySoundClick();
    }
}
