/*
 * A click only plays the click sound through the main camera's MinigameScript.
 */
using UnityEngine;


public class btnRestorePurchasesGUI : MonoBehaviour
{
	public void startClick()
	{
		GameObject.Find("Main Camera").GetComponent<MinigameScript>().PlaySoundClick();
	}
}
