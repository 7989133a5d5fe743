/*
 * Drives the options panel and its menus through scripted runs of the game and checks what it
 * prints. Run wraps every run: it fails on any "exception:" line or a nonzero exit code, and it
 * strips carriage returns so patterns can match on "\n". Tests that pass the same data folder to a
 * second run show which settings are kept between runs: music off, window mode and the score
 * reported by remove ads.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
	/// <summary>The options panel and its menus, through the start (issue 5).</summary>
	public class OptionsTests
	{
		/// <summary>
		/// Opens the panel by its button, with game time passing before and after the click.
		/// </summary>
		const string Open = "wait 1; click btn_Option; wait 1; ";

		static string Run(string data, string commands, params string[] options)
		{
			int exit;
			string output = Start.Run(commands, data, out exit, options).Replace("\r", "");
			Assert.DoesNotContain("exception:", output);
			Assert.Equal(0, exit);
			return output;
		}

		[Fact]
		public void PanelOpensByDragAndItsTogglesAreKept()
		{
			// The same folder goes to a second run at the end, so that run starts from what this
			// one saved.
			string data = Start.NewData();
			// After dragging btn_Option onto btn_Play, the script turns music off, then turns
			// sound off and on around two restore clicks. It then switches the screen mode both
			// from the toggle and from outside, with "screen full" and "screen window".
			string output = Run(data, "wait 1; drag btn_Option btn_Play; wait 1; show menu_Options; show cont_Buttons; "
				+ "click btn_music/spr_toggle; wait 1; click btn_sound/spr_toggle; wait 1; click btn_restorepurch; wait 1; "
				+ "click btn_sound/spr_toggle; wait 1; click btn_restorepurch; wait 1; click btn_fullscreen/spr_toggle; wait 1; "
				+ "screen full; wait 1; show btn_fullscreen/spr_toggle; screen window; wait 1; show btn_fullscreen/spr_toggle; "
				+ "click btn_Option; wait 1; show menu_Options");
			// While open, the panel sits at y 136; once closed it is at y 1536, as the last
			// assertion shows.
			Assert.Contains("menu_Options: active at (0, 136, 0)\n  children: spr_back txt_test", output);
			Assert.Contains("children: btn_music btn_sound btn_help btn_restorepurch btn_gamestats btn_credits btn_removeads btn_moregames btn_fullscreen\n", output);
			// Sound off silences the restore click; on again, the toggle clicks and so does restore.
			Assert.Contains("audio: stop music (Music)\naudio: play click (Sound)\naudio: play soundClick (Main Camera)\n"
				+ "screen: 1024x768 window\nscreen: 1024x768 full\n", output);
			// The toggle is drawn at x 769 after "screen full" and at x 868 after "screen window",
			// so it follows a mode change made outside the panel.
			Assert.Matches(@"spr_toggle: active at \(769, 89, 0\)(?s).*screen: 1024x768 window\n.*spr_toggle: active at \(868, 89, 0\)", output);
			// Clicking btn_Option again closes the panel with its own sound and sends it back up
			// to y 1536.
			Assert.Contains("audio: play SoundHideOption (Main Camera)\nUI Root/menu_Options: active at (0, 1536, 0)", output);

			// In a second run on the same folder, music stays off and the window mode is printed
			// again at start.
			output = Run(data, "wait 1");
			Assert.DoesNotContain("audio: play music", output);
			Assert.Contains("screen: 1024x768 window", output);
		}

		[Fact]
		public void HelpShowsFourDemosOnceAndTurnsPages()
		{
			// Opens help and shows the demo hand twice, half a second apart. It then clicks a page
			// dot, swipes 500 pixels to the right, goes back, and opens help again for a second
			// dump.
			string output = Run(Start.NewData(), Open + "click btn_help; wait 2; dump; show tutorial1(Clone)/container/hand; wait 0.5; "
				+ "show tutorial1(Clone)/container/hand; click spr_dot; wait 1; show cont_SwipePanel; touch began 300 400; touch ended 800 400; "
				+ "wait 1; show cont_SwipePanel; click menu_Help/btn_back; wait 2; show cont_Buttons; click btn_help; wait 2; dump");
			Assert.Contains("txt_UpHelpL: Drag cards onto a pile to build a poker hand.", output);
			Assert.Contains("txt_DownHelpR: The game ends when no card can be placed.", output);
			Assert.Contains("tutorial4(Clone)/container/description_txt: When no card can be placed", output);
			// The backreference inside a negative lookahead requires the second hand position to
			// differ from the first, so the demo hand moves.
			Assert.Matches(@"hand: active at \((.*)\)\n(?s).*hand: active at \((?!\1\))", output);
			// After the dot click the pages stand at x -2400; the swipe brings them to 0, which
			// may print as "-0".
			Assert.Matches(@"cont_SwipePanel: active at \(-2400, (?s).*cont_SwipePanel: active at \(-?0, ", output);
			Assert.Contains("children: btn_music btn_sound btn_help btn_restorepurch btn_gamestats btn_credits btn_removeads btn_moregames btn_fullscreen\n", output);
			// Each of the two dumps lists tutorial1's description once; demos built again on
			// reopening would add a third.
			Assert.Equal(2, Regex.Matches(output, @"tutorial1\(Clone\)/container/description_txt").Count);
		}

		[Fact]
		public void StatsCreditsAndTheOtherButtons()
		{
			// Reused by the second run, which reads back the score sent by remove ads.
			string data = Start.NewData();
			string output = Run(data, Open + "click btn_gamestats; wait 2; dump; click menu_Stats/btn_back; wait 2; show menu_Stats; "
				+ "click btn_credits; wait 0.5; show menu_Credits; wait 1; show menu_Credits; show txt_credits; wait 1; show txt_credits; "
				+ "click menu_Credits/btn_back; wait 1; show menu_Credits; click btn_moregames; click btn_removeads; wait 1");
			Assert.Contains("firstList_cont/PK_TotalGames/txt_value: 0", output);
			// A new desktop profile shows its highest rank as #10, and the back button hides the
			// stats menu.
			Assert.Matches(@"secondList_cont/PK_HighestRank/txt_value: #10\n(?s).*menu_Stats: inactive", output);
			// The captured y of txt_credits must change between two shows a second apart, so the
			// credits scroll while their menu is open.
			Assert.Matches(@"menu_Credits: inactive(?s).*menu_Credits: active.*txt_credits: active at \(0, ([-\d.]+),.*txt_credits: active at \(0, (?!\1,).*menu_Credits: inactive", output);
			Assert.Contains("url: http://www.moregames.example/", output);

			// Remove ads reported 117 to the board; the next sign-in reads it back as the best score.
			output = Run(data, "wait 1; click btn_Play; wait 1; click cont_SwipePanel/btn_Play; wait 2; show txt_PointsBest");
			Assert.Contains("text: 117", output);
		}

		[Fact]
		public void AchievementsAfterAGameShowTickBarAndTheLastDone()
		{
			string moves = "";
			// Each "a-b" item becomes "drag a b; wait 1; ", giving nineteen drags on the seed 1
			// deal.
			foreach (string m in "58-36 05-36 57-04 47-69 56-25 46-15 55-15 45-15 44-69 54-04 53-25 43-25 42-04 52-25 41-15 24-69 40-69 23-36 68-36".Split(' '))
				moves += "drag " + m.Replace('-', ' ') + "; wait 1; ";
			// After the drags the game is left through the options' quit button and ok, back to
			// the menu where the achievements are read.
			string output = Run(Start.NewData(), "wait 1; click btn_Play; wait 1; click cont_SwipePanel/btn_Play; wait 3; " + moves
				+ "click btn_Option; wait 1; click btn_quit; wait 1; click ok_btn; wait 3; show txt_openAch; show cont_ToLast/spr_iconOn; show txt_descript; "
				+ "click btn_Achievements; wait 2; show cont_List; show Variety/cont_tick; show Variety/spr_grey; show RunTheGamut/spr_grey; show Singularity/spr_grey; "
				+ "click menu_Achevements/btn_back; wait 2; click btn_Option; wait 1; show menu_Options", "--seed", "1");
			// One of twelve achievements is done; the last one done is Variety, whose icon and
			// description are shown.
			Assert.Contains("text: 1/12", output);
			Assert.Contains("sprite: ach_Variety", output);
			Assert.Contains("txt_descript: active at (0, 0, 0)\n  text: Raise the multiplier with four hands in a row.", output);
			Assert.Contains("children: Variety Singularity HighRoller CheckTheDeck ChangeDealers AlertSecurity RunTheGamut Breaking TheHouseAlways Royalty Giveit NoSuitLeft\n", output);
			Assert.Contains("Variety/cont_tick: active at (0, 0, 0)\n  children: spr_tickOn\n", output);
			Assert.Contains("Variety/spr_grey: inactive", output);
			// Run the Gamut counts the four kinds of hands made, of nine.
			Assert.Contains("RunTheGamut/spr_grey: active at (0, 0, 0) scale (0.438, 0.925, 1)", output);
			// Singularity has no progress, so the x scale of its grey bar is 0.
			Assert.Contains("Singularity/spr_grey: active at (0, 0, 0) scale (0, 0.925, 1)", output);
			Assert.Contains("menu_Options: active at (0, 136, 0)", output);
		}

		[Fact]
		public void PhoneListsItsOwnButtonsShowsNoRankAndKeepsMusicInPrefs()
		{
			// Used again by the second run to show that music stays off on the phone too.
			string data = Start.NewData();
			string output = Run(data, Open + "show cont_Buttons; click btn_music/spr_toggle; wait 1; click btn_gamestats; wait 2; dump; "
				+ "click menu_Stats/btn_back; wait 2; show cont_Buttons", "--mobile");
			// The phone's list has btn_login and no btn_fullscreen; it is shown twice, before the
			// stats and after coming back from them.
			Assert.Equal(2, Regex.Matches(output, "children: btn_music btn_sound btn_help btn_restorepurch btn_login btn_gamestats btn_credits btn_removeads btn_moregames\n").Count);
			// On the phone the stats come as one list, with the rank shown as "-".
			Assert.Contains("singleList_cont/PK_HighestRank/txt_value: -\n", output);
			Assert.DoesNotContain("firstList_cont", output);

			output = Run(data, "wait 1", "--mobile");
			Assert.DoesNotContain("audio: play music", output);
		}
	}
}
