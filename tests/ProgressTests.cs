/*
 * Runs the game twice on one data folder with seed 1. The first run sees the tutorial on the first
 * play, replays ServicesTests.Moves to a game over with 400 points, and closes the summary with
 * OK. The second run reads the stats and checks that the tutorial is not shown again and that the
 * best score of 400 carries into the next game.
 */
using Xunit;

namespace Game.Tests
{
	/// <summary>The first play's tutorial and the desktop's progress kept between runs (issue 6).</summary>
	public class ProgressTests
	{
		[Fact]
		public void TheTutorialShowsOnceAndTheBestScoreAndStatsAreKept()
		{
			string data = Start.NewData();
			int exit;
			// Replacing each comma turns "47 69,36 25" into "47 69; wait 1; drag 36 25", so every
			// move is a drag followed by a second of play.
			string first = Start.Run("wait 1; click btn_Play; wait 2; show menu_Tutorial; click cont_SwipePanel/btn_Play; wait 3; drag "
				+ ServicesTests.Moves.Replace(",", "; wait 1; drag ") + "; wait 4; click btn_OK; wait 2", data, out exit, "--seed", "1").Replace("\r", "");
			Assert.Contains("menu_Tutorial: active", first);
			string second = Start.Run("wait 1; click btn_Option; wait 1; click btn_gamestats; wait 2; dump; click menu_Stats/btn_back; wait 2; "
				+ "click btn_Option; wait 1; click btn_Play; wait 2; show menu_Tutorial; show txt_PointsBest", data, out exit, "--seed", "1").Replace("\r", "");
			Assert.DoesNotContain("exception:", first + second);
			Assert.Contains("PK_TotalGames/txt_value: 1\n", second);
			Assert.Contains("PK_BestScore/txt_value: 400\n", second);
			Assert.Contains("menu_Tutorial: inactive", second);
			Assert.Contains("txt_PointsBest: active at (0, 0, 0)\n  text: 400\n", second);
		}
	}
}
