/*
 * Forwards a menu click to the summaryRoot cached from m_summaryRoot in Start.
 */
using UnityEngine;

public class summ_MenuButton : MonoBehaviour {
	
	public GameObject m_summaryRoot;
	private summaryRoot m_scriptRoot;
	
	
	// Use this for initialization
	void Start () {
	
		m_scriptRoot = m_summaryRoot.GetComponent<summaryRoot>();
	
	}	
	
	public void OnClick()
	{
		// The main menu is flagged active before the summary hides and quits the game.
		UnityEngine.GameObject.Find("UI Root").GetComponent<mainMenuRoot>().isMainMenuActiveNow = true;
		m_scriptRoot.OnMenuClick();
	}
}
