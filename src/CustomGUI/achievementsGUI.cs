/*
 * Shows an IMGUI screen with one "back" button, whose top-left corner sits at the screen centre.
 * The button and the Escape key both call back, which disables this component and shows the IScene
 * found on startGUI.
 */
using UnityEngine;

namespace CustomGUI
{
	public class achievementsGUI : MonoBehaviour, IScene
	{
		public GameObject startGUI;
		public achievementsGUI ()
		{
		}
		
		private void OnGUI()
		{
			if(!enabled)
			{
				return;
			}
			
			if(GUI.Button(new Rect(Screen.width / 2, Screen.height / 2, 200, 80), "back"))
			{
				back();
			}
		}
		#region IScene implementation
		public void show ()
		{
			enabled = true;
		}
		public void hide ()
		{
			enabled = false;
		}
		public void back ()
		{
			hide();
			MonoBehaviour behaviour = this.startGUI.GetComponent<MonoBehaviour>();
			// The cast throws if the first MonoBehaviour on startGUI does not implement IScene.
			IScene iScene = (IScene)behaviour;
			iScene.show();
		}
		#endregion
		// Use this for initialization
		void Start () {
		}
		
		// Update is called once per frame
		void Update () {
			if (Input.GetKeyDown (KeyCode.Escape)) 
			{
				back();
			}
		}
	}

}
