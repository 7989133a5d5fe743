/*
 * Fits the UI camera to the screen the same way the summary screen does, then sets up the
 * background sprite spr_globalBg. At the end of Start, verticalInterface takes the editor flag.
 * Its setter scales the sprite, keeps spr_tempBG alive across scene loads and sets the sprite's
 * TweenPosition endpoints. ShowBack later resets those endpoints and slides the background in from
 * the right.
 */
using UnityEngine;

public class tempBack : MonoBehaviour
{
	public UICamera cameraInt;
	
	public GameObject spr_globalBg;
	
	private bool _verticalInterfaceInt = false;
	public bool verticalInterfaceInEditor;
	/// <summary>
	/// Each assignment repeats all of this work; in vertical mode every assignment turns the sprite
	/// a further -90 degrees.
	/// </summary>
	public bool verticalInterface
	{
		get
		{
			return _verticalInterfaceInt;
		}
		set
		{
			_verticalInterfaceInt = value;
			
			spr_globalBg.transform.localScale = new Vector3(2.345f, 2.345f, 1);
			DontDestroyOnLoad(GameObject.Find("spr_tempBG"));
			
			if (_verticalInterfaceInt)
			{
				spr_globalBg.transform.Rotate(new Vector3(0,0,-90));
				// The vertical layout starts 500 units to the right of the current x, the
				// horizontal layout starts 500 below; both end at the origin.
				spr_globalBg.GetComponent<TweenPosition>().from.Set(spr_globalBg.transform.localPosition.x + 500, spr_globalBg.transform.localPosition.y, 0);
				spr_globalBg.GetComponent<TweenPosition>().to.Set(0, 0, 0);
			}
			else
			{
				spr_globalBg.GetComponent<TweenPosition>().from.Set(spr_globalBg.transform.localPosition.x, spr_globalBg.transform.localPosition.y - 500, 0);
				spr_globalBg.GetComponent<TweenPosition>().to.Set(0, 0, 0);
			}
		}
	}
	
	public void ShowBack()
	{
		cameraInt.gameObject.SetActive(true);
		
		spr_globalBg.GetComponent<UIWidget>().depth = 100;
		
		TweenPosition tempPos = spr_globalBg.GetComponent<TweenPosition>();
		tempPos.duration = 0.2f;
		
		// Half the scaled sprite width plus half the screen width times the orthographic size.
		// Example: a width of 1024 at scale 2.345 gives 1200.64, and a 1920-wide screen at size
		// 1.25 gives 1200, for 2400.64. Both halves use integer division.
		float finishValue = spr_globalBg.GetComponent<UIWidget>().width / 2 * spr_globalBg.transform.localScale.x +
							Screen.width/2*cameraInt.GetComponent<Camera>().orthographicSize;
		
		// These endpoints replace the ones set by the setter: the tween ends at the current
		// position and starts finishValue to the right of it.
		tempPos.to.Set(spr_globalBg.transform.localPosition.x, spr_globalBg.transform.localPosition.y, spr_globalBg.transform.localPosition.z);
		tempPos.from.Set(spr_globalBg.transform.localPosition.x + finishValue, spr_globalBg.transform.localPosition.y, spr_globalBg.transform.localPosition.z);
				
		// The tween is reset first so that every call replays it from the start.
		tempPos.ResetToBeginning();
		tempPos.PlayForward();
	}
	
	void Start ()
	{   
		// Background & MenuWindow & Text
		float flip_menu_width;
		float flip_menu_height;
		if (verticalInterfaceInEditor)
		{
			flip_menu_width = 1536;
			flip_menu_height = 2400;
		}
		else
		{
			flip_menu_width = 2400;
			flip_menu_height = 1536;
		}
		
		float view_height;
		float view_width;
		float device_aspect           = (float)Screen.width / (float)Screen.height;
		
		if (device_aspect > flip_menu_width / flip_menu_height)
		{
			view_width    = flip_menu_width;
			view_height   = flip_menu_width / device_aspect;
		}
		else
		{
			view_width    = flip_menu_height * device_aspect;
			view_height   = flip_menu_height;
		}
		
		cameraInt.transform.localScale = new Vector3(view_height / Screen.height, view_height / Screen.height, 1f);
		cameraInt.GetComponent<Camera>().aspect = view_width / view_height;
		cameraInt.GetComponent<Camera>().orthographicSize = view_height / Screen.height;
		
		// Assigning the property here runs the setter once, after the camera has been sized.
		verticalInterface = verticalInterfaceInEditor;
	}
}
