/*
 * Caches the summaryRoot of m_summaryRoot in Start and passes each click to its OnPlayAgainClick.
 */
using UnityEngine;

public class summ_PlayAgainButton : MonoBehaviour
{
	public GameObject m_summaryRoot;
	private summaryRoot m_scriptRoot;
	
	
	// Use this for initialization
	void Start ()
	{
		
		m_scriptRoot = m_summaryRoot.GetComponent<summaryRoot>();
		
	}	
	
	public void OnClick()
	{
		m_scriptRoot.OnPlayAgainClick();
	}
}
