/*
 * Runs a yes/no dialog. The stateType 0 instance registers as instanceAlert in init, which must
 * run before ShowDialogBox fills its texts, stores the callback and shows it. Button instances
 * (stateType 1 and 2) and Escape call the parent's clicked, which reports the answer and hides the
 * dialog.
 */
using UnityEngine;
using System;

public class CustomDialog : MonoBehaviour {
public int stateType;
public GameObject parent;
public UILabel txt_title;
public UILabel txt_description;
public UICamera cameraInt;
public static CustomDialog instanceAlert;


public delegate void onResult(bool ok);

public onResult EventResult;

	public void init()
	{
		if (stateType == 0) 
		{
			instanceAlert = this;
			
			gameObject.SetActive (false);
			
			gameObject.transform.FindChild("ok_btn").transform.FindChild("txt_caption").GetComponent<UILabel>().text = Localization.Get("ok_btn");
			gameObject.transform.FindChild("cancel_btn").transform.FindChild("txt_caption").GetComponent<UILabel>().text = Localization.Get("no_btn");
			
			float size_x = gameObject.transform.FindChild("spr_back").transform.GetComponent<UISprite>().width;
			// Scale is screen width times orthographic size over sprite width, e.g. 1080 × 1 / 540
			// gives 2.
			float scale = (Screen.width * cameraInt.GetComponent<Camera>().orthographicSize) / size_x;
			
			gameObject.transform.FindChild("spr_back").localScale = new Vector2(scale, scale);
		}
	}
	
	public static void ShowDialogBox(onResult resultFucntion_cb, string title, string description)
	{	
		instanceAlert.txt_title.text        = title;
		instanceAlert.txt_description.text  = description;
		instanceAlert.EventResult           = resultFucntion_cb;
		instanceAlert.gameObject.SetActive(true);
	}

	void Update () 
	{
		if (instanceAlert != null) 
		{
			if (instanceAlert.gameObject.activeSelf == true)
			{
				if (Input.GetKeyDown (KeyCode.Escape)) 
				{
					// Escape acts as cancel and answers false.
					parent.GetComponent<CustomDialog>().clicked(false);
				}
			}
		}
	}

	public void click()
	{
		switch(stateType)
		{
			case 1: parent.GetComponent<CustomDialog>().clicked(true); break;
			case 2: parent.GetComponent<CustomDialog>().clicked(false); break;
		}
	}

	public void clicked(bool ok)
	{
		try
		{
			// A null EventResult throws here and is logged. The callback is cleared and the dialog
			// hidden either way.
			EventResult(ok);
		}
		catch(Exception expt)
		{
			Debug.LogError(this.name + " have no 'EventResult' ((" + expt.ToString());
		}
		EventResult = null;
		gameObject.SetActive (false);
	}
}
