/*
 * Runs the scenes picked by "--scene" other than the main one and checks their printed output. The
 * "menus" scene is driven by OnGUI "button" commands through more games, the player list, play,
 * the leaderboard, options and help, with Escape stepping back. The "debug" scene restarts the
 * deal under a fixed seed, and the "inventory" scene equips listed items and then a random one.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
	/// <summary>The other starts: the OnGUI menus, the debug scene and the inventory example (issue 8).</summary>
	public class OtherScenesTests
	{
		[Fact]
		public void MenusGoThroughTheirScreensAndEscapeQuitsOnTheMainMenu()
		{
			// Adds Ann and Bob, then selects Ann and deletes her, so the dump lists Bob's button
			// only. The last Escape, on the main menu, quits.
			string output = Start.Run("wait 3; button More Games; wait 3; button PlayerName; wait 3; " +
				"button add new player; type - Ann; button ok; wait 0.5; button add new player; type - Bob; button ok; wait 0.5; " +
				"button Ann; button delete; wait 0.5; dump; key Escape; wait 3; button Play; wait 3; button Start; wait 3; dump; show Main_pref; " +
				"key Escape; wait 3; button LeaderBoard; wait 3; dump; key Escape; wait 3; key Escape; wait 3; button Option; wait 3; " +
				"button help; wait 3; dump; key Escape; wait 3; button music; wait 1; button music; wait 1; key Escape; wait 3; key Escape; wait 1",
				"--scene", "menus");
			// The first commit reads the profile in SoundManager.Awake, before there is one: that one failure only.
			Assert.Single(Regex.Matches(output, "exception:"));
			Assert.Contains("(at SoundManager.Awake)", output);
			Assert.Contains("url: window.open http://www.moregames.example", output);
			Assert.Contains("button: Bob", output);
			Assert.DoesNotContain("button: Ann", output);
			Assert.Contains("GUI Text: Make poker hands from the deal", output);
			Assert.Contains("button: back", output);
			Assert.Contains("GUI Text help: Help", output);
			Assert.Contains("Main_pref: active", output);
			Assert.Matches("(?s)audio: play music.*audio: stop music \\(Music\\)", output);
			Assert.EndsWith("quit\n", output.Replace("\r", ""));
		}

		[Fact]
		public void DebugRestartDealsAgainEachTimeAndTheNewDealCanBePlayed()
		{
			// Card 69 is shown at the first deal and after each of two restarts, the second one
			// made after starting play. All three faces must differ even under seed 1234, and
			// dragging 58 onto 69 makes 58 a child of 69.
			string output = Start.Run("wait 1; show 69; button restart; wait 1; show 69; click btn_Play; wait 2; click cont_SwipePanel/btn_Play; wait 3; " +
				"button restart; wait 1; show 69; drag 58 69; wait 1; show 58", "--scene", "debug", "--seed", "1234");
			Assert.DoesNotContain("exception:", output);
			Assert.DoesNotContain("error:", output);
			// Captures the face named after "back" among card 69's children.
			string[] faces = Regex.Matches(output, "cards_cont/69: .*\n  children: back (\\w+)").Select(m => m.Groups[1].Value).ToArray();
			Assert.Equal(3, faces.Length);
			Assert.Equal(3, faces.Distinct().Count());
			Assert.Contains("cards_cont/69/58: active", output);
		}

		[Fact]
		public void InventoryEquipsListedItemsWarnsOfUnknownIdAndClickEquipsRandomItem()
		{
			// The Player is shown before and after the click, which gives two equipment lines.
			string output = Start.Run("wait 0.5; show Player; click Equip Random Item; show Player", "--scene", "inventory", "--seed", "3");
			Assert.DoesNotContain("exception:", output);
			Assert.Contains("warning: Can't resolve the item ID of 99", output);
			// Trim drops the whitespace left after the captured text.
			string[] equipped = Regex.Matches(output, "InvEquipment: (.*)").Select(m => m.Groups[1].Value.Trim()).ToArray();
			Assert.Equal(2, equipped.Length);
			// Sword 1..10, Chainmail 11..20, Boots 26..35 in the scene's database.
			Match m = Regex.Match(equipped[0], "^Hand=\\w+ Sword \\(level (\\d+)\\), Torso=\\w+ Chainmail \\(level (\\d+)\\), Feet=\\w+ Boots \\(level (\\d+)\\)$");
			Assert.True(m.Success, equipped[0]);
			Assert.InRange(int.Parse(m.Groups[1].Value), 1, 10);
			Assert.InRange(int.Parse(m.Groups[2].Value), 11, 20);
			Assert.InRange(int.Parse(m.Groups[3].Value), 26, 35);
			Assert.NotEqual(equipped[0], equipped[1]);
		}
	}
}
