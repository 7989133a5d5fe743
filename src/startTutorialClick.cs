/// <summary>
/// startClick returns at once while the option button is disabled or a tween is running. Otherwise
/// it refreshes the tutorial check and, if a tutorial is needed, fills the four help labels from
/// MinigameBase.GetText and switches the tutorial menu. startGameAfterTutorialClick hides that menu
/// and starts the game through btn_Option's ingameOption.
/// </summary>
public class startTutorialClick : UnityEngine.MonoBehaviour 
{
	public TutorialMenuGUI tutorialMenuGUI;
	
	public UILabel txt_UpHelpL;
	public UILabel txt_UpHelpR;
	public UILabel txt_DownHelpL;
	public UILabel txt_DownHelpR;

	public void startGameAfterTutorialClick ()
	{
		tutorialMenuGUI.gameObject.SetActive(false);
		UnityEngine.GameObject.Find("btn_Option").transform.GetComponent<ingameOption>().StartGame();
	}
	
	public void startClick ()
	{
		if (!option.isEnabledButton || StateGUI.Instance.getStateTween())
		{
			return;
		}
		// Check need or not Tutorial
		StateGUI.Instance.startNeedShowTutorial();
		if (StateGUI.Instance.needShowTutorial())
		{
			txt_UpHelpL.text = MinigameBase.GetText("helpTextUp1");
			txt_UpHelpR.text = MinigameBase.GetText("helpTextUp2");
			txt_DownHelpL.text = MinigameBase.GetText("helpTextDown1");
			txt_DownHelpR.text = MinigameBase.GetText("helpTextDown2");
			
			tutorialMenuGUI.switchMenus();
		}
	}
}
