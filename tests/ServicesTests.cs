/*
 * Checks the phone build's services, the banner and the target rival through scripted runs. Each
 * Lazy field runs a first game once, on first use, on a new data folder, and keeps both the folder
 * and the printed output. Tests then read that output or start a second run on the folder. Run
 * always passes seed 1, so Moves replays the same deal each time, and adds "--mobile" for phone
 * runs. Tests whose second run would change a shared folder run on a copy made by Copy.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
	/// <summary>The phone build's services, the banner and the target rival, through the start (issue 7).</summary>
	public class ServicesTests
	{
		// Seed 1's deal played to game over with 400 points.
		internal const string Moves = "47 69,36 25,58 35,46 35,45 05,44 57,35 05,34 43,04 43,57 43,33 03,56 03,55 15,69 32,25 42,32 15,14 42,31 24,13 68,30 68,24 68,"
			+ "54 23,53 03,12 52,67 11,66 11,65 11,42 64,63 11,52 41,23 62,22 10,03 51,02 10,10 01,21 62,62 20,01 61,41 00,40 60,50 60";
		/// <summary>
		/// Goes from the main menu into a game.
		/// </summary>
		const string Begin = "click btn_Play; wait 2; click cont_SwipePanel/btn_Play; wait 3; ";
		/// <summary>
		/// The closing "wait 4" leaves time for the game over after the last drag.
		/// </summary>
		static readonly string Play = Begin + "drag " + Moves.Replace(",", "; wait 1; drag ") + "; wait 4";
		const string Login = "click btn_Option; wait 1; click btn_login; wait 1; ";
		const string FbTab = "click btn_Leaderboard; wait 2; click btn_facebook; wait 1; dump";
		/// <summary>
		/// Path prefix of a leaderboard row's texts; tests append num, name or value.
		/// </summary>
		const string Row = "cont_slide/row_leaderboard(Clone)/txt_";

		// A data folder after a first run, and what that run printed.
		static readonly Lazy<string[]> Phone = Prepared("wait 1; dump; " + Play + "; dump", true);
		/// <summary>
		/// Logs in first, closes the options, plays to the end, and shares from the summary. It
		/// then goes back to the menu and opens the Facebook tab.
		/// </summary>
		static readonly Lazy<string[]> PhoneFb = Prepared("wait 1; " + Login + "click btn_Option; wait 1; " + Play
			+ "; show btn_Share; click btn_Share; wait 1; click btn_Menu; wait 2; " + FbTab, true);
		/// <summary>
		/// Shows row 2's target before playing, and opens and closes the options once during play.
		/// Begin is cut from Play because it was already sent, and OK closes the summary.
		/// </summary>
		static readonly Lazy<string[]> Desktop = Prepared("wait 1; show " + Target(2) + "; " + Begin + "click btn_Option; wait 1; click btn_Option; wait 1; "
			+ Play.Substring(Begin.Length) + "; click btn_OK; wait 2; show btn_Share", false);

		/// <summary>
		/// Lazy makes each prepared run happen at most once, and only for tests that use it. The
		/// array holds the folder first, then the output.
		/// </summary>
		static Lazy<string[]> Prepared(string commands, bool mobile)
		{
			return new Lazy<string[]>(() => { string d = Start.NewData(); return new[] { d, Run(commands, d, mobile) }; });
		}

		static string Run(string commands, string data, bool mobile)
		{
			int exit;
			string o = Start.Run(commands, data, out exit, mobile ? new[] { "--seed", "1", "--mobile" } : new[] { "--seed", "1" }).Replace("\r", "");
			Assert.DoesNotContain("exception:", o);
			return o;
		}

		/// <summary>
		/// Copies the files at the top of the folder into a new one, so a test that changes its
		/// data leaves the shared folder as the other tests expect.
		/// </summary>
		static string Copy(string data)
		{
			string d = Start.NewData();
			foreach (string f in Directory.GetFiles(data)) File.Copy(f, Path.Combine(d, Path.GetFileName(f)));
			return d;
		}

		static string Target(int row) { return "btn_Leaderboard/cont_lines/pref_lineLeaderboard_" + row + "/txt_Score/spr_target"; }

		[Fact]
		public void SignInLoadsTheLeaderboardAndANewBestIsReportedAndKept()
		{
			string[] p = Phone.Value;
			// The signed-in player's name is the operating system's user name.
			Assert.Contains("btn_Leaderboard/cont_lines/pref_lineLeaderboard_0/txt_Name: " + Environment.UserName + "\n", p[1]);
			// Row 0 shows " -" as its score before the game and 400 after it.
			Assert.Matches("(?s)pref_lineLeaderboard_0/txt_Score:  -\n.*btn_Leaderboard/cont_lines/pref_lineLeaderboard_0/txt_Score: 400\n", p[1]);
			string o = Run("wait 1; dump; click btn_Leaderboard; wait 0.5; show waitingWheel; wait 1.5; show waitingWheel; show row_leaderboard(Clone); dump; "
				+ "click menu_Leaderboard/btn_back; wait 1.5; show cont_ThreeMenus; click btn_Play; wait 2; show txt_PointsBest", p[0], true);
			// The second run on the same folder reads 400 back at start. It shows the waiting
			// wheel's sprite and then hides it, and lists the player first in the leaderboard
			// menu.
			Assert.Equal("400", Regex.Match(o, "pref_lineLeaderboard_0/txt_Score: (.*)").Groups[1].Value);
			Assert.Contains("btn_Achievements/txt_openAch: 3/12", o);
			Assert.Matches("waitingWheel: active.*\n  sprite: \n(?s).*waitingWheel: active.*\n  sprite:  \\(hidden\\)", o);
			Assert.Contains("row_leaderboard(Clone): active at (121, 0, 0)\n  children: txt_num txt_name txt_value spr_player\n", o);
			Assert.Contains(Row + "num: 1\n" + "UI Root/cont_ThreeMenus/menu_Leaderboard/" + Row + "name: " + Environment.UserName + "\n", o);
			Assert.Contains(Row + "value: 400", o);
			Assert.Contains("menu_Leaderboard/btn_facebook/spr_down/Label: Facebook\n", o);
			Assert.Contains("UI Root/cont_ThreeMenus: active at (0, 0, 0)", o);
			Assert.Contains("txt_PointsBest: active at (0, 0, 0)\n  text: 400\n", o);
		}

		[Fact]
		public void FacebookLoginPostsTheBestAndLogoutAsksFirst()
		{
			string[] p = PhoneFb.Value;
			Assert.Contains("btn_login/facebook_txt: Log Out\n", p[1]);
			Assert.Matches("(?s)btn_facebook/spr_up/.*" + Regex.Escape(Row) + "value: 400\n", p[1]);
			// Copied because logging out changes the folder that the other PhoneFb tests read.
			string o = Run("wait 1; show facebook_txt; " + Login + "dump; click ok_btn; wait 1; show facebook_txt", Copy(p[0]), true);
			Assert.Matches("(?s)facebook_txt: active.*?text: Log Out\n.*Alert/txt_title: Facebook\n.*"
				+ "Alert/txt_description: Do you want to log out of Facebook\\?\n.*facebook_txt: active.*?text: Log In\n", o);
		}

		[Fact]
		public void FacebookAndPlayGamesEntriesStayEachInItsTab()
		{
			// Copied so this run leaves PhoneFb's folder as the other tests expect.
			string o = Run("wait 1; " + FbTab + "; click btn_All; wait 1; dump", Copy(PhoneFb.Value[0]), true);
			Assert.Matches("(?s)btn_facebook/spr_up/Label.*?" + Regex.Escape(Row) + "num: 1\n[^\n]*name: " + Environment.UserName + "\n[^\n]*value: 400\n"
				+ ".*btn_All/spr_up/Label.*?" + Regex.Escape(Row) + "num: 1\n[^\n]*name: " + Environment.UserName + "\n[^\n]*value: 400\n", o);
		}

		[Fact]
		public void ShareOnTheSummaryFeedsTheAppOnThePhoneOnly()
		{
			string o = PhoneFb.Value[1];
			Assert.Contains("SummaryRoot/pnl_PlayAgain/btn_Share: active", o);
			Assert.Contains("url: https://www.facebook.com/games/?app_id=YOUR_FACEBOOK_APP_ID\n", o);
			Assert.Contains("log: Callback feed=posted: " + Consts.FACEBOOK_APP_NAME + ": I just posted a new high score! Try to beat me!", o);
			// The desktop run shows the share button inactive.
			Assert.Contains("SummaryRoot/pnl_PlayAgain/btn_Share: inactive", Desktop.Value[1]);
		}

		[Fact]
		public void BannerIsHiddenAtStartShownInPlayAndHiddenOverOptionsAndAtGameOver()
		{
			// The banner is loaded at start and hidden on the menu, shown in play, hidden while
			// the options are open, shown again, and hidden at game over.
			Assert.Equal(new[] { "loaded", "hidden", "shown", "hidden", "shown", "hidden" },
				Regex.Matches(Desktop.Value[1], "ads: banner (\\w+)").Select(m => m.Groups[1].Value));
		}

		[Fact]
		public void TargetIsTheFirstOfTheTopFiveMoreThan100AndLessThan250Ahead()
		{
			string[] d = Desktop.Value;
			// In the first run, before any score, row 2 has no target.
			Assert.Contains(Target(2) + ": inactive", d[1]);
			string o = Run("wait 1; dump; show " + Target(0) + "; show " + Target(1) + "; show " + Target(2) + "; show btn_Leaderboard/spr_backTarget", d[0], false);
			Assert.Contains("pref_lineLeaderboard_2/txt_Name: Salvatore", o);
			// After 400 points, Salvatore in row 2 is the target; Vito's 700 is 300 ahead, beyond
			// the 250 limit, so row 0 gets none.
			Assert.Matches(Target(0) + ": inactive(?s).*" + Target(1) + ": inactive.*" + Target(2) + ": active", o);
			Assert.Contains("btn_Leaderboard/spr_backTarget: active", o);
		}
	}
}
