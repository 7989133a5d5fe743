/*
 * Base class for tutorial scripts. Its protected helpers tween objects to points, spawn timed text
 * popups under Black, and imitate a finger press using the Finger and Circle objects. Popups stay
 * in m_Popups from spawn until their destroyDelay runs out, so HidePopups and ShowPopups can
 * toggle every live one. The m_hideTutors flag stops popup coroutines that start afterwards from
 * spawning anything.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialBase : MonoBehaviour {
	public Vector3 	m_Scale;
	public float 	m_particle_startSize;

	public GameObject Black;

	/// <summary>
	/// Holds the popups now on screen; each popup coroutine removes and destroys its own entry.
	/// </summary>
	protected List<GameObject>	m_Popups = new List<GameObject>();
	/// <summary>
	/// Checked when a popup coroutine starts, before its delay.
	/// </summary>
	bool						m_hideTutors = false;

	public GameObject	Finger;
	public GameObject	Circle;

	public float m_downScale = 0.8f;

	// ANIMATIONS
	protected void MoveToPoint(GameObject obj, Vector2 newPos, float atime) {
		// Keeps the current z, so only x and y move.
		LeanTween.move( obj, new Vector3(newPos.x, newPos.y, obj.transform.position.z), atime).setEase( LeanTweenType.easeOutQuad).setLoopOnce();
	}

	protected void MoveToPointLocal(GameObject obj, Vector2 newPos, float atime) {
		LeanTween.moveLocal( obj, new Vector3(newPos.x, newPos.y, obj.transform.localPosition.z), atime).setEase( LeanTweenType.easeOutQuad).setLoopOnce();
	}

	protected void MoveToPointLocalLinear(GameObject obj, Vector2 newPos, float atime) {
		LeanTween.moveLocal( obj, new Vector3(newPos.x, newPos.y, obj.transform.localPosition.z), atime).setEase( LeanTweenType.linear).setLoopOnce();
	}	

	protected IEnumerator WaitAndShowPopup(string objPath, Vector3 startPos, float adelay, float destroyDelay, string atext, string atext2) {
		
		// With the flag set, the coroutine ends after one frame and shows nothing. The check runs
		// before the delay, so a popup that is already waiting still appears.
		if (m_hideTutors) {
			yield return null;
			
		} else {
			
			yield return new WaitForSeconds (adelay);
			
			// common
			GameObject popup = (GameObject)GameObject.Instantiate(Resources.Load(objPath));
			// Black must be assigned, and the prefab must have Root/PopupText and Root/PopupText2
			// children.
			popup.transform.position = startPos;
			popup.transform.parent = Black.transform;
			
			Transform root = popup.transform.Find("Root");

			Transform popupText = root.Find("PopupText");
			TextMesh	textMesh = popupText.GetComponent<TextMesh>(); 
			textMesh.text = atext;
			textMesh.GetComponent<Renderer>().sortingLayerName = "PopupText";

			Transform popupText2 = root.Find("PopupText2");
			TextMesh	textMesh2 = popupText2.GetComponent<TextMesh>(); 
			textMesh2.text = atext2;
			textMesh2.GetComponent<Renderer>().sortingLayerName = "PopupText";
			
			// Widths are read after the texts are set. Example: widths 2 and 1 give dx = 0.5, so
			// the first text sits at local x 0.4 and the second at 0.5.
			float w1 = textMesh.GetComponent<Renderer>().bounds.size.x;
			float w2 = -textMesh2.GetComponent<Renderer>().bounds.size.x;
			float dx = (w1 + w2)/2;
			Vector3 pos = textMesh.transform.localPosition;
			pos.x = dx - 0.1f;
			textMesh.transform.localPosition = pos;
			pos.x += 0.1f;
			textMesh2.transform.localPosition = pos;
			
			Debug.Log(textMesh.GetComponent<Renderer>().bounds.size.x + "  !1  " + textMesh.GetComponent<Renderer>().bounds.size.y);
			Debug.Log(textMesh2.GetComponent<Renderer>().bounds.size.x + "  !2  " + textMesh2.GetComponent<Renderer>().bounds.size.y);
			
			m_Popups.Add(popup);
			
			// After destroyDelay the popup is dropped from m_Popups and destroyed, even if
			// HidePopups deactivated it in the meantime.
			yield return new WaitForSeconds (destroyDelay);
			for (int a=0; a< m_Popups.Count; a++) {
				if (m_Popups[a] == popup) {
					m_Popups.RemoveAt(a);
					break;
				}
			}
			GameObject.Destroy(popup);			
		}
		
	}

	protected IEnumerator WaitAndShowPopup(string objPath, Vector3 startPos, float adelay, float destroyDelay, string atext) {
		if (m_hideTutors) {
			yield return null;
	
		} else {
			
			yield return new WaitForSeconds (adelay);
			
			// common
			GameObject popup = (GameObject)GameObject.Instantiate(Resources.Load(objPath));
			popup.transform.position = startPos;
			popup.transform.parent = Black.transform;
			
			Transform root = popup.transform.Find("Root");

			Transform popupText = root.Find("PopupText");
			TextMesh	textMesh = popupText.GetComponent<TextMesh>(); 
			textMesh.text = atext;
			textMesh.GetComponent<Renderer>().sortingLayerName = "PopupText";

			Transform popupText2 = root.Find("PopupText2");
			// The second text is optional here. When it is present, it is hidden and the single
			// text is centred at local x 0.
			if (popupText2) {
				popupText2.gameObject.SetActive(false);

				Vector3 pos = textMesh.transform.localPosition;
				pos.x = 0;
				textMesh.transform.localPosition = pos;
            }

			m_Popups.Add(popup);
			
			yield return new WaitForSeconds (destroyDelay);
			for (int a=0; a< m_Popups.Count; a++) {
				if (m_Popups[a] == popup) {
					m_Popups.RemoveAt(a);
					break;
				}
			}
			GameObject.Destroy(popup);			
		}
		
	}

	public void waitAndShowPopupsIdent() {
		m_hideTutors = true;
	}

	public void HidePopups() {
		// Live popups hide at once, but new ones are blocked only after 0.6 seconds. Any popup
		// coroutine started within that window still spawns its popup.
		Invoke("waitAndShowPopupsIdent", 0.6f);
		for (int a=0; a< m_Popups.Count; a++) {
			m_Popups[a].SetActive(false);				
		}
	}
	
	public void ShowPopups() {
		// Clears the flag at once and reactivates every popup still in the list.
		m_hideTutors = false;
		for (int a=0; a< m_Popups.Count; a++) {
			m_Popups[a].SetActive(true);				
		}
	}


	// GESTURES
	protected void SimulateDown() {
		StartCoroutine (Down());
	}

	protected IEnumerator Down() { 
		// The circle starts at zero size on the finger's local position. It then grows to full
		// size over 0.15 seconds while the finger shrinks to m_downScale.
		MinigameBase.SetScaleXY (Circle, new Vector2 (0f, 0f));
		MinigameBase.SetXYLocal (Circle, new Vector2 (Finger.transform.localPosition.x, Finger.transform.localPosition.y));
		
		LeanTween.scale (Circle, new Vector3 (1, 1, 1), 0.15f).setEase (LeanTweenType.linear).setLoopOnce ();
		LeanTween.scale (Finger, new Vector3 (m_downScale, m_downScale, 1), 0.15f).setEase (LeanTweenType.linear).setLoopOnce ();
		
		// After 0.25 seconds the circle shrinks away over 0.1 seconds, and the finger stays
		// pressed until Up runs.
		yield return new WaitForSeconds (0.25f);
		
		LeanTween.scale (Circle, new Vector3 (0, 0, 1), 0.1f).setEase (LeanTweenType.linear).setLoopOnce ();
	}
	
	protected void SimulateUp() {
		StartCoroutine (Up());		
	}

	protected IEnumerator Up() { 
		// Restores the finger to full size, undoing the press made by Down.
		LeanTween.scale (Finger, new Vector3 (1, 1, 1), 0.15f).setEase (LeanTweenType.linear).setLoopOnce ();		
		yield return new WaitForSeconds (0.25f);
		LeanTween.scale (Circle, new Vector3 (0, 0, 1), 0.1f).setEase (LeanTweenType.linear).setLoopOnce ();
	}
	
	protected void SimulateClick() {
		StartCoroutine (Clicking());
	}
	
	/// <summary>
	/// Combines Down and Up: it presses for 0.25 seconds, then the circle and finger return
	/// together, about 0.4 seconds in all.
	/// </summary>
	protected IEnumerator Clicking() { 
		MinigameBase.SetScaleXY (Circle, new Vector2 (0f, 0f));
		MinigameBase.SetXYLocal (Circle, new Vector2 (Finger.transform.localPosition.x, Finger.transform.localPosition.y));
		
		LeanTween.scale (Circle, new Vector3 (1, 1, 1), 0.15f).setEase (LeanTweenType.linear).setLoopOnce ();
		LeanTween.scale (Finger, new Vector3 (m_downScale, m_downScale, 1), 0.15f).setEase (LeanTweenType.linear).setLoopOnce ();
		
		yield return new WaitForSeconds (0.25f);
		
		LeanTween.scale (Circle, new Vector3 (0, 0, 1), 0.1f).setEase (LeanTweenType.linear).setLoopOnce ();
		LeanTween.scale (Finger, new Vector3 (1f, 1f, 1), 0.15f).setEase (LeanTweenType.linear).setLoopOnce ();
	}	
}
