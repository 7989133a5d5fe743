/*
 * At start, sets the label's font size to 150 and scales x and y to 0.6.
 */
using UnityEngine;

public class HackFontScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		this.gameObject.GetComponent<UILabel>().fontSize = 150;
		this.transform.localScale = new Vector3(0.6f, 0.6f, this.transform.localScale.z); 
	}
}
