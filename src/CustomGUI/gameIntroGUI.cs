/*
 * Runs the intro scene. In Start it scans every loaded GUIText and keeps the first one named "GUI
 * Text", and show and hide then enable or disable that text together with this component. Escape
 * hides the scene and returns to the IScene on startGUI.
 */
using UnityEngine;

namespace CustomGUI
{
	public class gameIntroGUI: MonoBehaviour, IScene
	{
		private GUIText gameIntro_txt;
		public GameObject startGUI;
		
		// Use this for initialization
		void Start()
		{
			// If no object has that name, gameIntro_txt stays null and the next show or hide
			// throws.
			GUIText[] texts = GUIText.FindObjectsOfType(typeof(GUIText)) as GUIText[];
			foreach(GUIText text in texts)
			{
				if(text.name == "GUI Text")
				{
					gameIntro_txt = text;
					break;
				}
			}
		}
		
		// Update is called once per frame
		void Update()
		{
			if (Input.GetKeyDown (KeyCode.Escape)) 
			{
				back();
			}
		}
		#region IScene implementation
		public void show ()
		{
			enabled = true;
			gameIntro_txt.enabled = true;
		}
		public void hide ()
		{
			enabled = false;
			gameIntro_txt.enabled = false;
		}
		public void back ()
		{
			hide();
			MonoBehaviour behaviour = this.startGUI.GetComponent<MonoBehaviour>();
			IScene iScene = (IScene)behaviour;
			iScene.show();
		}
		#endregion
		
		/// <summary>
		/// Searches for "GUI Text help" instead, storing the first match in gameIntro_txt and
		/// leaving it unchanged when nothing matches.
		/// </summary>
		private void getGUITextObject()
		{
			GUIText[] texts =  GUIText.FindObjectsOfType(typeof(GUIText)) as GUIText[];			
			foreach(GUIText text in texts)
			{
				if(text.name == "GUI Text help")
				{
					gameIntro_txt = text ;
					break;
				}
			}
		}
	}
}
