/*
 * An empty MonoBehaviour with an empty constructor, adding no behaviour to its GameObject.
 */
using UnityEngine;

public class backButtonGUI : MonoBehaviour {
	public backButtonGUI(){
	}
}
