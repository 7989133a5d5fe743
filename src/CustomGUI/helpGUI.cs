/*
 * Runs the help scene, paired with the GUIText named "GUI Text help". The scene looks that text up
 * again in Start, show and hide, and switches it on or off with this component. Escape leaves the
 * scene for the IScene on optionsGUI.
 */
using UnityEngine;

namespace CustomGUI
{
	public class helpGUI: MonoBehaviour, IScene{

		private GUIText helpScreen_txt;
		public GameObject optionsGUI;
		
	// Use this for initialization
		void Start () {
			getGUITextObject();
		}
		
		public void show ()
		{
			enabled = true;
			// Re-finding the text first lets show work even when it is called before Start. With
			// no match, the previous reference, possibly null, remains.
			getGUITextObject();
			helpScreen_txt.enabled = true;
		}
		
		public void hide ()
		{
			enabled = false;
			getGUITextObject();
			helpScreen_txt.enabled = false;
		}
		public void back ()
		{
			hide();
			MonoBehaviour behaviour = this.optionsGUI.GetComponent<MonoBehaviour>();
			IScene iScene = (IScene)behaviour;
			iScene.show();
		}
		
		// Update is called once per frame
		void Update () {
        	if (Input.GetKeyDown (KeyCode.Escape)) 
			{
				back();
		}
		}
		
		private void getGUITextObject()
		{
			GUIText[] texts =  GUIText.FindObjectsOfType(typeof(GUIText)) as GUIText[];			
			foreach(GUIText text in texts)
			{
				if(text.name == "GUI Text help")
				{
					helpScreen_txt = text ;
					break;
				}
			}
		}
	}
}
