/*
 * Draws the main menu as four IMGUI buttons placed at a shared horizontal offset driven by a
 * ButtonsTweener. Start hides the start, player and options scenes and slides the buttons in from
 * the left. A click slides them off to the left, and the tweener then invokes the named handler by
 * string, which usually hides this menu and shows another IScene. Update must advance the tweener
 * every frame, and Escape quits the application.
 */
using System;
using UnityEngine;
namespace CustomGUI
{
	public class mainMenuGUI:MonoBehaviour, IScene
	{
		public GameObject startGUI ;
		public GameObject playerGUI ;
		public GameObject optionsGUI;
		public AudioSource music;
		private Sound.soundTweener soundTween;
		private GUI_Effects.ButtonsTweener buttonTween;
		private float deltaX;
		
		private void Awake(){
			if( Sound.SoundManager.Instance.isPlayingMusic() == true)
			{
				Sound.SoundManager.Instance.playMusic();  
			}
		}
		
		/// <summary>
		/// Reached by name through buttonTween's Invoke once the slide-out ends. clearValue puts
		/// the offset back to 0, so the buttons sit in place if the menu shows again.
		/// </summary>
		private void onOptions() {
			hide();
			buttonTween.clearValue();
			MonoBehaviour behaviour = this.optionsGUI.GetComponent<MonoBehaviour>();
			IScene iScene = (IScene)behaviour;
			iScene.show(); 
		}
		/// <summary>
		/// Unlike the other handlers it does not hide the menu. ExternalCall asks the hosting web
		/// page to run window.open with the URL.
		/// </summary>
		private void  onMoreGames() {
			buttonTween.clearValue();
			UnityEngine.Application.ExternalCall("window.open", Localization_s.Localization_s.getMoreGamesURL() );
		}
		
		private void onPlayer()
		{
			hide();
			buttonTween.clearValue();
			MonoBehaviour behaviour = this.playerGUI.GetComponent<MonoBehaviour>();
			IScene iScene = (IScene)behaviour;
			iScene.show();		
		}
		
		private void onPlay() {
			hide();
			buttonTween.clearValue();
			MonoBehaviour behaviour = this.startGUI.GetComponent<MonoBehaviour>();
			IScene iScene = (IScene)behaviour;
			iScene.show();
		}
		
		void OnGUI()
		{
			
			// If we're not the active menu, ignore
			if(!enabled)
			{
				return;
			}
			// The offset moves all four buttons together. They start at the top of the screen, 100
			// pixels apart, with their left edge at the screen centre plus deltaX.
			deltaX = buttonTween.getValue() ;
			float deltaY = 0 ;
			if(GUI.Button(new Rect(deltaX + Screen.width / 2, deltaY, GeneralGUI.MM_BUTTON_WIDTH, GeneralGUI.MM_BUTTON_HEIGHT), "Play"))
			{
				startTween("onPlay");
			}
			
			if(GUI.Button(new Rect(deltaX + Screen.width / 2, deltaY + 100, GeneralGUI.MM_BUTTON_WIDTH, GeneralGUI.MM_BUTTON_HEIGHT), "Option"))
			{
				startTween("onOptions");
			}
			
			if(GUI.Button(new Rect(deltaX + Screen.width / 2, deltaY + 200, GeneralGUI.MM_BUTTON_WIDTH, GeneralGUI.MM_BUTTON_HEIGHT), "More Games"))
			{
				startTween("onMoreGames");
			}
			
			if(GUI.Button(new Rect(deltaX + Screen.width / 2, deltaY + 300, GeneralGUI.MM_BUTTON_WIDTH, GeneralGUI.MM_BUTTON_HEIGHT), "PlayerName"))
			{
				startTween("onPlayer");
			}
		}
		
		/// <summary>
		/// Slides from offset 0 to -(Screen.width/2 + 200). At a width of 800 the target is -600,
		/// which puts the buttons' left edge at x = -200. A click during a slide restarts the tween
		/// from 0.
		/// </summary>
		private void startTween(String invokeFunctName)
		{
			buttonTween.startTween(0 , -( Screen.width/2 + 200 ), 1000, invokeFunctName,this );
		}
		
		public void show ()
		{
			enabled = true;
			// buttonTween is only created in Start, so a show that arrives earlier enables the
			// menu without sliding it in.
			if(buttonTween != null){
				buttonTween.startTween(-(Screen.width/2 + 200),0, 1000, string.Empty, this);
			}
		}

		public void hide ()
		{
			enabled = false;
		}
		
		public void back ()
		{
            	Application.Quit();//won't work in browser but it does not matter cause need not at all.
		}

		void Start()
		{		
			MonoBehaviour behaviour = this.startGUI.GetComponent<MonoBehaviour>();
			IScene iScene = (IScene)behaviour;
			iScene.hide();
		
			behaviour = this.playerGUI.GetComponent<MonoBehaviour>();
			iScene = (IScene)behaviour;
			iScene.hide();  
			
			behaviour = this.optionsGUI.GetComponent<MonoBehaviour>();
			iScene = (IScene)behaviour;
			iScene.hide();  
			
			buttonTween = new GUI_Effects.ButtonsTweener();
			buttonTween.startTween( -(Screen.width/2 + 200) , 0 , 1000, string.Empty, this );
		}

		void Update()
		{
			// The tween only moves, and its callback only fires, while this Update keeps calling
			// it.
			buttonTween.Update();
		if (Input.GetKeyDown (KeyCode.Escape)) 
			{
				back();
			}
		}
	}
}
