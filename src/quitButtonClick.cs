/// <summary>
/// Plays a click sound through the main camera's MinigameScript and asks for confirmation in a
/// localized dialog. When the dialog returns true, it marks the main menu active, sets the option
/// button's collider to 250 by 136 and quits the game through that button's ingameOption.
/// </summary>
public class quitButtonClick: UnityEngine.MonoBehaviour {
	public UnityEngine.GameObject m_btnOption;
	public void click() {
		UnityEngine.GameObject.Find("Main Camera").GetComponent<MinigameScript>().PlaySoundClick();
		CustomDialog.ShowDialogBox(OnDialogClose, Localization.Get("quitGameDlgTitle"), Localization.Get("quitGameDlgText"));
	}

	void OnDialogClose( bool result )
	{
		if (result)
		{
			UnityEngine.GameObject.Find ("UI Root").GetComponent<mainMenuRoot>().isMainMenuActiveNow = true;
			m_btnOption.GetComponent<UnityEngine.BoxCollider>().size = new UnityEngine.Vector3 (250,136,0);  // PAUSE button
			m_btnOption.transform.GetComponent<ingameOption>().QuitGame();                                  // PAUSE button
		}
		else
		{
			
		}
	}

}
