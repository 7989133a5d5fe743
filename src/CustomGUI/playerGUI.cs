/** 
 * Class implements player GUI functionality.
 */

using UnityEngine;
using System.Collections;
using GUI_Effects;
using Profile;

namespace CustomGUI
{
	/// <summary>
	/// Profile screen with a scrolling list of profile names, an add button and a delete button.
	/// Adding opens a modal name field, and while it is open the other buttons ignore clicks.
	/// </summary>
	public class playerGUI : MonoBehaviour, IScene 
	{
		public GUISkin guiSkin;
		public GameObject mainMenuGUI;
		public TextAsset statsJSONfile, achievsJSONfile;

		/// <summary>
		/// Index into ProfileManager.ProfilesList() of the selected profile. A value of -1 means
		/// none is selected.
		/// </summary>
		private int currentProfileNum;
		/// <summary>
		/// True while the new-profile modal is open. Delete, the facebook button and the profile
		/// list ignore clicks while it is set.
		/// </summary>
		private bool notAllowedGUI;
		private ButtonsTweener buttonTween;
		private float deltaX;
		// For the scroll bar
		private Vector2 scrollPosition = Vector2.zero;
		/// <summary>
		/// Holds the text of the modal's name field between frames.
		/// </summary>
		private string newProfileName = string.Empty;

		void Start()
		{

			currentProfileNum = -1;
			buttonTween = new ButtonsTweener();
			buttonTween.startTween(-Screen.width/2 - 200, 0, 1000.0f, string.Empty, this);
		}
		
		void Update()
		{
			buttonTween.Update();
			//back button
			if ( Input.GetKeyDown( KeyCode.Escape ))
				back();
		}
		
		void OnGUI()
		{
			if( !enabled)
				return;

			deltaX = buttonTween.getValue();
			
			// Make a scroll bar to slect different profiles
			scrollList();
			
			if( GUI.Button( new Rect( Screen.width/2 + deltaX,	Screen.height/2, GeneralGUI.PM_BUTTON_WIDTH, GeneralGUI.PM_BUTTON_HEIGHT), "add new player"))
			{
				notAllowedGUI = true;
				newProfileName = "name of the new profile";
				
			}
			
			// GUI.Button is evaluated first, so the button is still drawn while the modal is open;
			// only its click is ignored.
			if( GUI.Button( new Rect( Screen.width/2 + deltaX,	Screen.height/2 + 100, GeneralGUI.PM_BUTTON_WIDTH, GeneralGUI.PM_BUTTON_HEIGHT), "delete") && !notAllowedGUI)
			{
				ArrayList profilesList = ProfileManager.Instance.ProfilesList();
				// The index is checked against the current list, because the list can shrink after
				// the selection was made.
				if ((currentProfileNum != -1) &&  profilesList.Count > currentProfileNum)
				{
					ProfileManager.Instance.delProfile( profilesList[currentProfileNum] as string );
					currentProfileNum = -1;
					profilesList = ProfileManager.Instance.ProfilesList();
					// Deleting the last profile forces the modal open. Its cancel button needs at
					// least one profile, so the user has to create one.
					if(profilesList.Count <= 0)
					{
						notAllowedGUI = true;
						newProfileName = "name of the new profile";
					}
				}
			}
			
			if( GUI.Button( new Rect( Screen.width/2 + deltaX, Screen.height/2 + 200, GeneralGUI.PM_BUTTON_WIDTH, GeneralGUI.PM_BUTTON_HEIGHT), "facebook icon") && !notAllowedGUI)
			{
			}
			//display the methods contained below as overlays on the GUI drawn display screen
			if( notAllowedGUI )
				createNewProfile();
		}
		
		public void scrollList()
		{
			ArrayList profilesList = ProfileManager.Instance.ProfilesList();
			// Each entry takes 100 px of content height. For example, 4 profiles give 400 px
			// inside the 300 px view, so a scrollbar appears.
			float height = profilesList.Count * 100;
			
			scrollPosition = GUI.BeginScrollView(	new Rect(Screen.width/2 + deltaX, Screen.height/2-300, 200, 300),
												scrollPosition, 
												new Rect(0, 0, 150, height));
			
			
			for( int i=0; i<profilesList.Count; i++) 
			{
				// Each button is 80 px tall at i * 100, which leaves a 20 px gap between entries.
				if( GUI.Button( new Rect(0, i * 100, 150, 80), profilesList[i] as string) && !notAllowedGUI)
					currentProfileNum = i;
			}
			GUI.EndScrollView(); 
			
		}
		
		private void createNewProfile()
		{

			GUI.ModalWindow(1, new Rect(Screen.width/2, Screen.height/2, GeneralGUI.PM_NEW_PLAYER_MODAL_WIDTH, GeneralGUI.PM_NEW_PLAYER_MODAL_HEIGHT),
                modalNewPlayer , "My Window");
		}
		
		private void modalNewPlayer(int id)
		{
			// The field accepts at most 60 characters.
			newProfileName = GUI.TextField(new Rect(0, 15, 160, 50), newProfileName, 60);
			if (GUI.Button(new Rect(0, 70, GeneralGUI.PM_NEW_PLAYER_MODAL_BUTTON_WIDTH, GeneralGUI.PM_NEW_PLAYER_MODAL_BUTTON_HEIGHT), "ok"))
			{
				// The new profile is created from the text of the two JSON assets. It is not
				// selected, so currentProfileNum is left unchanged.
				ProfileManager.Instance.addNewProfile(newProfileName, statsJSONfile.text, achievsJSONfile.text);
				notAllowedGUI = false;
			}
			// Cancel only closes the modal when at least one profile already exists.
			if (GUI.Button(new Rect(80, 70, GeneralGUI.PM_NEW_PLAYER_MODAL_BUTTON_WIDTH, GeneralGUI.PM_NEW_PLAYER_MODAL_BUTTON_HEIGHT), "cancel") && ProfileManager.Instance.ProfilesList().Count > 0)
			{	    
				notAllowedGUI = false;
			}
		}

		private void startTween(string invokeFunctName)
		{
			buttonTween.startTween( 0, -Screen.width /2 - 200, 1000.0f, invokeFunctName, this);			
		}

		//IScene member functions
		public void show()
		{
			enabled = true;
			if(buttonTween != null )
				buttonTween.startTween(-Screen.width /2 - 200, 0, 1000.0f, string.Empty, this);	
		}
		
		/// <summary>
		/// Only disables this screen; it has no child screens to hide.
		/// </summary>
		public void hide()
		{
			enabled = false;
		}
		
		public void back()
		{
			startTween("onBack");
		}
		void onBack()
		{
			hide();
			MonoBehaviour mainMenu = (MonoBehaviour)mainMenuGUI.GetComponent(typeof(MonoBehaviour));
			IScene mainMenuShow = (IScene)mainMenu;
			mainMenuShow.show();

		}
	}
}
