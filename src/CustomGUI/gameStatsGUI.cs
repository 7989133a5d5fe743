/*
 * Runs the stats scene. In Awake it binds the GUIText named "GUI Text Status", which show and hide
 * toggle together with this component. Escape hides the scene and shows the IScene on startGUI.
 */
using System;
using UnityEngine;

namespace CustomGUI
{
	public class gameStatsGUI: MonoBehaviour, IScene
	{

		private GUIText gameStats_txt;
		public GameObject startGUI;
		
		void Awake () {
			gameStats_txt = this.getGUITextObject("GUI Text Status");
		}
		
		// Update is called once per frame
		void Update () {
			if (Input.GetKeyDown (KeyCode.Escape)) 
			{
				back();
		}
		
	}
		#region IScene implementation
		public void show ()
		{
			enabled = true;
			gameStats_txt.enabled = true;
		}
		public void hide ()
		{
			enabled = false;
			gameStats_txt.enabled = false;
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
		/// Scans every loaded GUIText and returns the first whose name matches; with no match it
		/// throws, so a missing text fails in Awake rather than later in show.
		/// </summary>
		private GUIText getGUITextObject(String name)
		{
			GUIText[] texts =  GUIText.FindObjectsOfType(typeof(GUIText)) as GUIText[];			
			foreach(GUIText text in texts)
			{
				if(text.name == name )
				{
					return text ;
				}
			}
			
			throw new Exception("no guitext found");
			
			
		}
	}
}
