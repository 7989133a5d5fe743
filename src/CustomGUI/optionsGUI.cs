/** 
 *	Class implements optio menu's functionality.
 */


using System;
using UnityEngine;
using GUI_Effects;
using Sound;
using Profile;


namespace CustomGUI
{
	/// <summary>
	/// Options screen whose buttons slide in from the left when shown and slide back out before
	/// another screen is shown. Each screen switch happens in an on-method whose name is handed to
	/// the tweener as a string. Nothing in these classes calls those on-methods directly.
	/// </summary>
	public class optionsGUI : MonoBehaviour, IScene 
	{
		public GameObject mainMenuGUI;
		public GameObject helpScreenGUI;
		public GameObject statsScreenGUI;
		public GameObject creditsScreenGUI;

		/// <summary>
		/// Horizontal offset of the whole button column, read from the tweener on every OnGUI call.
		/// </summary>
		private float deltaX;
		private ButtonsTweener buttonTween;
		void Start()
		{
			buttonTween = new ButtonsTweener();
			// The offset runs from -Screen.width/2 - 200 to 0. On an 800 px wide screen it starts
			// at -600, so the buttons start at x = -200, left of the screen edge, and end at x =
			// 400.
			buttonTween.startTween(- Screen.width /2 - 200, 0, 1000.0f, String.Empty, this);			
		}
		void Update()
		{
			buttonTween.Update();
			//back button
			if ( Input.GetKeyDown( KeyCode.Escape ))
				back();
		}
		//Onscreen buttons
		void OnGUI()
		{	
			if (enabled == false)
				return;
	
			deltaX = buttonTween.getValue();
			float y = 0;
			// Buttons are stacked 60 px apart, starting at y = 0. Adding a button means shifting
			// the ones below it.
			if( GUI.Button( new Rect(deltaX + Screen.width/2, y, GeneralGUI.OM_BUTTON_WIDTH, GeneralGUI.OM_BUTTON_HEIGHT),"music") )
			{
				// Music is a toggle stored as 1 for on and 2 for off. On mobile it goes to
				// PlayerPrefs under "music"; elsewhere it goes to the current profile.
				if (SoundManager.Instance.isPlayingMusic()) 
				{
					SoundManager.Instance.stopMusic();
					if( Application.isMobilePlatform )
						PlayerPrefs.SetInt("music", 2);
					else
						ProfileManager.Instance.currentProfile().Music = 2;
				}					
				else 
				{					
					SoundManager.Instance.playMusic();
					if( Application.isMobilePlatform )
						PlayerPrefs.SetInt("music", 1);
					else
						ProfileManager.Instance.currentProfile().Music = 1;				
				}
			}
			if( GUI.Button( new Rect(deltaX + Screen.width / 2, y+60, GeneralGUI.OM_BUTTON_WIDTH, GeneralGUI.OM_BUTTON_HEIGHT),"sound") )
			{
			}

				if( GUI.Button( new Rect(  deltaX + Screen.width / 2, y+120, GeneralGUI.OM_BUTTON_WIDTH, GeneralGUI.OM_BUTTON_HEIGHT), "help") )
			{	
				// The screen is not hidden yet. onHelp is named here so that the switch waits for
				// the slide-out.
				startTween ("onHelp");
			}
				if( GUI.Button( new Rect(deltaX + Screen.width/2, y+180, GeneralGUI.OM_BUTTON_WIDTH, GeneralGUI.OM_BUTTON_HEIGHT),"restore purchases") )
			{

			}
				if( GUI.Button( new Rect(deltaX + Screen.width / 2, y+240, GeneralGUI.OM_BUTTON_WIDTH, GeneralGUI.OM_BUTTON_HEIGHT),"facebook login") )
			{

			}
				if( GUI.Button( new Rect(deltaX + Screen.width/2, y+300, GeneralGUI.OM_BUTTON_WIDTH, GeneralGUI.OM_BUTTON_HEIGHT),"game stats") )
			{ 
				startTween ("onStats");
			}
			if( GUI.Button( new Rect(deltaX + Screen.width/2, y+360, GeneralGUI.OM_BUTTON_WIDTH, GeneralGUI.OM_BUTTON_HEIGHT),"credits") )
			{
				startTween ("onCredits");
			}
			if( GUI.Button( new Rect(deltaX + Screen.width/2, y+420, GeneralGUI.OM_BUTTON_WIDTH, GeneralGUI.OM_BUTTON_HEIGHT),"remove ads") )
			{
				
			}
			if( GUI.Button( new Rect( deltaX + Screen.width/2, y+480, GeneralGUI.OM_BUTTON_WIDTH, GeneralGUI.OM_BUTTON_HEIGHT), "back") )
				back();
		}
			
		/// <summary>
		/// The tweener value is cleared after hiding, so the next show starts from a reset tweener.
		/// The cast requires the first MonoBehaviour on mainMenuGUI to implement IScene, or it
		/// throws InvalidCastException.
		/// </summary>
		void onBack()
		{
			hide();
			buttonTween.clearValue();

			MonoBehaviour mainMenu = (MonoBehaviour)mainMenuGUI.GetComponent(typeof(MonoBehaviour));
			IScene mainMenuShow = (IScene)mainMenu;
			mainMenuShow.show();
		}
			
		void onHelp()
		{
			hide();
			MonoBehaviour helpScreen = (MonoBehaviour)helpScreenGUI.GetComponent(typeof(MonoBehaviour));
			IScene helpScreenShow = (IScene)helpScreen;
			helpScreenShow.show();
		}
		
		void onStats()
		{
			hide();
			MonoBehaviour statsScreen = (MonoBehaviour)statsScreenGUI.GetComponent(typeof(MonoBehaviour));
			IScene statsScreenShow = (IScene)statsScreen;
			statsScreenShow.show();			
		}
		
		void onCredits()
		{
			hide();
			MonoBehaviour creditsScreen = (MonoBehaviour)creditsScreenGUI.GetComponent(typeof(MonoBehaviour));
			IScene creditsScreenShow = (IScene)creditsScreen;
			creditsScreenShow.show();			
		}

		/// <summary>
		/// buttonTween is null until Start has run. In that case Start starts the slide-in itself.
		/// </summary>
		public void show()
		{
			enabled = true;
			if(buttonTween != null )
				buttonTween.startTween(- Screen.width /2 - 200, 0, 1000.0f, String.Empty, this);			
		}
		
		/// <summary>
		/// Also hides the help, stats and credits screens, so each of those objects must carry an
		/// IScene as its first MonoBehaviour. onHelp, onStats and onCredits call this before
		/// showing their own screen.
		/// </summary>
		public void hide()
		{
			enabled = false;
			MonoBehaviour screen = (MonoBehaviour)helpScreenGUI.GetComponent(typeof(MonoBehaviour));
			IScene screenHide = (IScene)screen;
			screenHide.hide();
			
			screen = (MonoBehaviour)statsScreenGUI.GetComponent(typeof(MonoBehaviour));
			screenHide = (IScene)screen;
			screenHide.hide();
			
			screen = (MonoBehaviour)creditsScreenGUI.GetComponent(typeof(MonoBehaviour));
			screenHide = (IScene)screen;
			screenHide.hide();
		}

		/// <summary>
		/// This is the reverse of the slide-in, from 0 to off-screen. invokeFunctName is one of the
		/// on-methods.
		/// </summary>
		private void startTween(string invokeFunctName)
		{
				buttonTween.startTween( 0, - Screen.width /2 - 200, 1000.0f, invokeFunctName, this);			
		}
		/// <summary>
		/// Reached from both the Escape key and the back button. Either way it animates out before
		/// onBack swaps screens.
		/// </summary>
		public void back()
		{
			startTween("onBack");
		}
	}
}
