using UnityEngine;

namespace CustomGUI
{
	public class leaderBoardGUI : MonoBehaviour, IScene
	{
	
		public GameObject startGUI;
		public leaderBoardGUI ()
		{
		}

		void OnGUI()
		{
			// If we're not the active menu, ignore
			if(!enabled)
			{
				return;
			}
			
			// The button is 200 by 80 pixels, with its top-left corner at the screen centre.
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
			// The first MonoBehaviour on startGUI must implement IScene, or this cast throws.
			hide();
			MonoBehaviour behaviour = this.startGUI.GetComponent<MonoBehaviour>();
			IScene iScene = (IScene)behaviour;
			iScene.show();
		}
		#endregion
		// Use this for initialization
		void Start () {}
		
		// Update is called once per frame
		void Update () {
			if (Input.GetKeyDown (KeyCode.Escape)) 
			{
				back();
			}
		}
	}
}
