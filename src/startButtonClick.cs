/// <summary>
/// A click first refreshes the tutorial check and, if a tutorial is needed, opens it through the
/// sibling startTutorialClick. Only when the option button is enabled, no tween is running and the
/// main menu is active does it lock tweens, disable the minigame, run mainmenuClick.startGameClick,
/// start the game through btn_Option and clear the menu flag.
/// </summary>
public class startButtonClick : UnityEngine.MonoBehaviour
{
	public void click ()
	{
		StateGUI.Instance.startNeedShowTutorial();
		if (StateGUI.Instance.needShowTutorial())
		{
			this.GetComponent<startTutorialClick>().startClick();
		}
		
		if (option.isEnabledButton && !StateGUI.Instance.getStateTween() && UnityEngine.GameObject.Find("UI Root").GetComponent<mainMenuRoot>().isMainMenuActiveNow)
		{
			StateGUI.Instance.lockTween("startButtonClick");
			MinigameBase.m_state = MinigameBase.MG_State.Disabled;
			this.GetComponent<mainmenuClick>().startGameClick(false, StateGUI.Instance.needShowTutorial());
			loadGameScene();
			UnityEngine.GameObject.Find("UI Root").GetComponent<mainMenuRoot>().isMainMenuActiveNow = false;
		}
	}
	
	void loadGameScene()
	{
		UnityEngine.GameObject.Find("btn_Option").transform.GetComponent<ingameOption>().StartGame();
	}
}
