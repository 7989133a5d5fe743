/** 
 * 	Class implements starting scene functionality.
*/

using UnityEngine;
using GUI_Effects;
using Profile;

namespace CustomGUI
{
	/// <summary>
	/// Start screen split into three panels: Start on the left half, Achievements top right and
	/// LeaderBoard bottom right. On leaving, the panels spread apart off-screen before the chosen
	/// screen is shown.
	/// </summary>
	public class startGUI : MonoBehaviour, IScene 
	{
		public GameObject gameIntroGUI;
		public GameObject leaderBoardGUI;
		public GameObject achievementsGUI;
		public GameObject mainMenuGUI;

		/// <summary>
		/// Created in show() rather than in Start. Update and OnGUI use it without a null check, so
		/// show() must run before this component's first enabled frame.
		/// </summary>
		private ButtonsTweener buttonTweenLeft;
		private float deltaX;

		void OnGUI() 
		{
			if (enabled == false)
				return;

			deltaX = buttonTweenLeft.getValue();

			// The left panel moves left by deltaX. The right panels move right by -deltaX, with
			// Achievements also rising and LeaderBoard sinking by the same amount. For an 800 x
			// 600 screen and deltaX = -200: Start is at x = -200; Achievements is at (600, -200);
			// LeaderBoard is at (600, 500).
			if( GUI.Button( new Rect(0 + Mathf.Min(deltaX,0), 0, Screen.width / 2, Screen.height), "Start") )
			{
				startTween ("onStart");
			}
			if( GUI.Button( new Rect(Mathf.Max(0, -deltaX) + Screen.width / 2, 0 + Mathf.Min(0, deltaX), Screen.width / 2, Screen.height / 2), "Achievements") )
			{
				startTween ("onAchievs");
			}
			if( GUI.Button( new Rect(Mathf.Max(0,-deltaX) + Screen.width/2, Screen.height/2 + Mathf.Max(0, -deltaX), Screen.width / 2, Screen.height /2), "LeaderBoard") )
			{	
				startTween ("onLeaderboard");
			}
		}
		
		void Start( )
		{
			
		}

		/// <summary>
		/// Clears the tweener before hiding. Each on-method follows the same order: clear, hide
		/// this screen and its children, then show the target.
		/// </summary>
		void onLeaderboard()
		{
			buttonTweenLeft.clearValue();			
			hide();
			MonoBehaviour leaderBoard = (MonoBehaviour)leaderBoardGUI.GetComponent(typeof(MonoBehaviour));
			IScene leaderBoardShow = (IScene)leaderBoard;
			leaderBoardShow.show();
		}
		void onAchievs()
		{
			buttonTweenLeft.clearValue();
			hide();
			MonoBehaviour achievements = (MonoBehaviour)achievementsGUI.GetComponent(typeof(MonoBehaviour));
			IScene achievementsShow = (IScene)achievements;
			achievementsShow.show();
		}
		void onStart()
		{
			buttonTweenLeft.clearValue();
			hide();
			MonoBehaviour gameIntro = (MonoBehaviour)gameIntroGUI.GetComponent(typeof(MonoBehaviour));
			IScene gameIntroShow = (IScene)gameIntro;
			gameIntroShow.show();

			// Needs an object named Main_pref in the scene, or this throws. It is inactive until
			// now, so it is looked up among all objects, inactive ones included.
			System.Array.Find(Resources.FindObjectsOfTypeAll<GameObject>(), g => g.name == "Main_pref").SetActive(true);
		}

		void Update()
		{
			buttonTweenLeft.Update();
			//back button
			if ( Input.GetKeyDown( KeyCode.Escape ))
				back();
		}

		public void startTween(string functName)
		{
			// This screen uses a duration of 1500, against 1000 in the options and player screens.
			buttonTweenLeft.startTween(0, -Screen.width / 2, 1500.0f, functName, this);
		}
	
		//IScene member functions
		public void show()
		{
			enabled = true;
			//create new tweener object to make animation. 
			//Animation goes from outside screen to a current position
			//start animation
			buttonTweenLeft = new ButtonsTweener();
			// A fresh tweener for each show. It slides from -Screen.width/2 to 0, so the panels
			// close in from their spread positions.
			buttonTweenLeft.startTween(-Screen.width / 2, 0, 1500.0f, string.Empty, this);
		}

		/// <summary>
		/// Also hides the intro, leaderboard and achievements screens. Each of those objects must
		/// have an IScene as its first MonoBehaviour.
		/// </summary>
		public void hide()
		{
			enabled = false;
			MonoBehaviour gameIntro = (MonoBehaviour)gameIntroGUI.GetComponent(typeof(MonoBehaviour));
			IScene gameIntroShow = (IScene)gameIntro;
			gameIntroShow.hide();
			
			MonoBehaviour leaderBoard = (MonoBehaviour)leaderBoardGUI.GetComponent(typeof(MonoBehaviour));
			IScene leaderBoardHide = (IScene)leaderBoard;
			leaderBoardHide.hide();
			
			MonoBehaviour achievements = (MonoBehaviour)achievementsGUI.GetComponent(typeof(MonoBehaviour));
			IScene achievementsHide = (IScene)achievements;
			achievementsHide.hide();
				
		}

		/// <summary>
		/// Unlike the on-methods, this switches to the main menu at once, with no slide-out.
		/// </summary>
		public void back()
		{
			hide();
			MonoBehaviour mainMenu = (MonoBehaviour)mainMenuGUI.GetComponent(typeof(MonoBehaviour));
			IScene mainMenuShow = (IScene)mainMenu;
			mainMenuShow.show();
		}
	}
}
