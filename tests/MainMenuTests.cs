/*
 * Runs the game from the main scene with a fresh data folder and a key-and-click script, then
 * reads what it printed. It checks the music, the version label and the first two leaderboard
 * rows. Escape shows the quit Alert and cancel hides it; a second Escape followed by ok ends the
 * run with "quit" and exit code 0.
 */
using Xunit;

namespace Game.Tests
{
	/// <summary>The start on the main scene: the main menu and quitting (issue 3).</summary>
	public class MainMenuTests
	{
		[Fact]
		public void StartShowsTheLeaderboardAndEscapeAsksBeforeQuitting()
		{
			int exit;
			string output = Start.Run("wait 1; dump; key Escape; wait 1; show Alert; dump; click cancel_btn; wait 1; show Alert; key Escape; wait 1; click ok_btn; wait 1; dump",
				Start.NewData(), out exit);
			Assert.DoesNotContain("exception:", output);
			Assert.Contains("audio: play music (Music)", output);
			Assert.Contains("txt_version: ver. 1.0", output);
			Assert.Contains("pref_lineLeaderboard_0/txt_Name: Vito", output);
			Assert.Contains("pref_lineLeaderboard_0/txt_Score: 700", output);
			Assert.Contains("pref_lineLeaderboard_1/txt_Name: Needles", output);
			Assert.Contains("Alert/txt_title: Quit", output);
			Assert.Contains("Alert/txt_description: Do you want to quit the game?", output);
			// Singleline mode lets .* cross lines, so this matches only when the Alert is shown
			// active before it is later shown inactive.
			Assert.Matches("(?s)UI Root/Alert: active.*UI Root/Alert: inactive", output);
			Assert.EndsWith("quit\n", output.Replace("\r", ""));
			Assert.Equal(0, exit);
		}
	}
}
