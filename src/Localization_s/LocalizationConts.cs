/*
 * Holds the menu button captions as string constants, grouped by name prefix. The literal captions
 * drawn by the start, player and options screens are equal to these values. Those screens pass the
 * literals rather than these constants, so a changed value here does not reach them. The constants
 * belong to the type, so no instance of this MonoBehaviour is needed to read them. Three groups
 * each define their own back caption with the same value.
 */
using UnityEngine;

namespace Localization_s
{
	public class LocalizationConts : MonoBehaviour 
	{
		
		public const string LOC_MM_PLAY_BNT 			= "Play";
		public const string LOC_MM_OPTION_BNT 			= "Option";
		public const string LOC_MM_MOREGAMES_BNT 		= "More Games";
		public const string LOC_MM_PLAYERNAME_BNT 		= "PlayerName";
		
		/// <summary>
		/// Equal to the start screen's three panel captions.
		/// </summary>
		public const string LOC_SM_START_BNT 			= "Start";
		public const string LOC_SM_ACHIEVS_BNT 			= "Achievements";
		public const string LOC_SM_LEADERB_BNT 			= "LeaderBoard";
		
		public const string LOC_LM_BACK_BNT 			= "back";

		public const string LOC_AM_BACK_BNT 			= "back";
	
		/// <summary>
		/// Equal to the player screen's button and modal captions.
		/// </summary>
		public const string LOC_PM_ADDNEWPLAYER_BNT 	= "add new player";
		public const string LOC_PM_DELETE_BNT 			= "delete";
		public const string LOC_PM_FBICON_BNT 			= "facebook icon";
		public const string LOC_PM_MODAL_WINDOW_OK_BNT 	= "ok";
		public const string LOC_PM_MODAL_WINDOW_CANCEL_BNT = "cancel";
		
		/// <summary>
		/// Equal to the options screen's captions, in the order its buttons are drawn from top to
		/// bottom.
		/// </summary>
		public const string LOC_OM_MUSIC_BNT 			= "music";
		public const string LOC_OM_SOUND_BNT 			= "sound";
		public const string LOC_OM_HELP_BNT 			= "help";
		public const string LOC_OM_RESTPURCHASE_BNT 	= "restore purchases";
		public const string LOC_OM_FBLOGIN_BNT 			= "facebook login";
		public const string LOC_OM_GAMESTATS_BNT 		= "game stats";
		public const string LOC_OM_CREDITS_BNT 			= "credits";
		public const string LOC_OM_REMOVEADS_BNT 		= "remove ads";
		public const string LOC_OM_BACK_BNT 			= "back";
		
		// Use this for initialization
		void Start () 
		{
		}
	}
}
