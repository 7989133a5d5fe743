using UnityEngine;

/// This script define how to move mulblie objets according to leantween anim. Not used now.
public class LeanCustomTweener : MonoBehaviour {
	public GameObject[] tweenTargetsArr;
	public int startOfset;
	public int finalOfset;
	// Use this for initialization
	void Start () {
		StartFowardTween(finalOfset);
	}
	
	public void StartFowardTween(int dx){
		for(int i =0; i < tweenTargetsArr.Length; i++){
			// Each target gets a 0-to-dx value tween over one second. The values only go to the
			// log.
			LeanTween.value(tweenTargetsArr[i], updateValueExampleCallback, 0,dx, 1f).setEase(LeanTweenType.linear);        
		}
	}

	private void updateValueExampleCallback(float val) {
		Debug.Log("tweened value:"+val+" set this to whatever variable you are tweening...");
	}

	/// <summary>
	/// Tweens by startOfset - finalOfset. For example, 0 and 100 give -100.
	/// </summary>
	public void StartReverseTween(){
		StartFowardTween( startOfset - finalOfset );
	}
}
