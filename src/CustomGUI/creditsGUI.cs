/*
 * Runs the credits scene by pairing this component with the GUIText named "GUI Text Credits", so
 * that show and hide switch both on or off together. Escape hides the scene and shows the IScene
 * found on optionsGUI.
 */
using UnityEngine;

namespace CustomGUI
{
	public class creditsGUI: MonoBehaviour, IScene {
	
		private GUIText credits_txt;
		public GameObject optionsGUI;
		
		// Use this for initialization
		void Start () {
		}
		
		void Awake () {
			// Awake runs before any Start, so the text reference exists before another object's
			// Start can call show or hide.
			credits_txt = Util.utils.getGUITextObject("GUI Text Credits",this.gameObject);
		}
		
		// Update is called once per frame
		void Update () {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                back();
            }
		}
        #region IScene implementation
        public void show ()
		{
			enabled = true;
 			credits_txt.enabled = true;
		}
		public void hide ()
		{
			enabled = false;
			credits_txt.enabled = false;
		}
		public void back ()
		{
			hide();
			IScene iScene = (IScene)this.optionsGUI.GetComponent<MonoBehaviour>();
			iScene.show();
		}
		#endregion
	}
}
