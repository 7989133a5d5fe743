using UnityEngine;
using Profile;

/// <summary>
/// Name entry for a top-10 score off mobile. Confirming renames the player's profile and
/// leaderboard row, then destroys the dialog, which MinigameBase waits for.
/// </summary>
public class DialogWindowUI : MonoBehaviour
{
	public UIInput InputField;

	public void Show()
	{
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Wired to the OK button and to the input's submit. An empty name keeps the old one.
	/// </summary>
	public void okBtnClick()
	{
		string newName = InputField.value.Trim();
		ProfileData profile = ProfileManager.Instance.currentProfile();
		if(newName != string.Empty && newName != profile.name)
		{
			Singleton<GameManager>.Instance.LeaderboardManager.Rename(profile.name, newName);
			profile.name = newName;
		}
		Destroy(gameObject);
	}
}
