using UnityEngine;

public class EllipsisControl : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        // Requires a UISprite on this object; shown only on mobile platforms.
        this.gameObject.GetComponent<UISprite>().enabled = Application.isMobilePlatform;
	}

	
}
