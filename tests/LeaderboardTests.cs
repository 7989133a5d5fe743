/*
 * Checks LeaderboardManager in-process, without running the game. A new board answers a lookup of
 * an unknown id with rank 0 and then holds nine sample rivals ranked 1 to 9, with a best of 700.
 * The tests add rows with SetScore and follow the ranks, the top-ten cut, RemoveZeros and Rename.
 * The assembly attribute below turns off parallel runs for every test in the assembly, so tests
 * that set shared static state, such as Application.persistentDataPath and
 * ProfileManager.Instance, run one at a time.
 */
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>The local leaderboard's rules, in-process.</summary>
	public class LeaderboardTests
	{
		/// <summary>
		/// Gives a board in the state the first test checks: one lookup done and the nine rivals in
		/// the table.
		/// </summary>
		static LeaderboardManager Sample()
		{
			var board = new LeaderboardManager();
			board.GetScore("nobody");
			return board;
		}

		[Fact]
		public void SampleRivalsAreRankedByScore()
		{
			var board = new LeaderboardManager();
			LeaderboardRow unknown = board.GetScore("nobody");
			Assert.Equal(0, unknown.Rank);
			Assert.Equal(new[] { "Vito", "Needles", "Salvatore", "Bonnie", "The Rat", "Vincenzo", "Raffaela", "Tony", "The Barber" },
				board.LeaderboardTable.Select(r => r.UserName));
			Assert.Equal(Enumerable.Range(1, 9), board.LeaderboardTable.Select(r => r.Rank));
			Assert.Equal(700, board.BestScore());
		}

		[Fact]
		public void NewScoreIsRankedInPlaceAndAnOldRowKeepsItsName()
		{
			LeaderboardManager board = Sample();
			// A score of 620 ranks third, so Salvatore, third in the sample list, drops to fourth.
			board.SetScore("me", "me", 620, false, true);
			Assert.Equal(3, board.GetScore("me").Rank);
			Assert.Equal(4, board.GetScore("Salvatore").Rank);
			// A second SetScore under the same id updates that row rather than adding one. The row
			// moves to rank 1 with 800 and keeps the name "me", and the table stays at ten rows:
			// the nine rivals plus this one.
			board.SetScore("me", "other name", 800, false, true);
			Assert.Equal(1, board.GetScore("me").Rank);
			Assert.Equal("me", board.GetScore("me").UserName);
			Assert.Equal(10, board.LeaderboardTable.Count);
		}

		[Fact]
		public void ScoreInTop10CountsOnlyFromTenRowsOn()
		{
			LeaderboardManager board = Sample();
			// With nine rows even a score of 1 qualifies. After a and b there are eleven rows, and
			// 120 is refused while 160 is accepted.
			Assert.True(board.ScoreInTop10(1));
			board.SetScore("a", "a", 100, false, true);
			board.SetScore("b", "b", 150, false, true);
			Assert.False(board.ScoreInTop10(120));
			Assert.True(board.ScoreInTop10(160));
		}

		[Fact]
		public void RemoveZerosAndRename()
		{
			LeaderboardManager board = Sample();
			board.SetScore("zero", "zero", 0, false, true);
			board.RemoveZeros();
			Assert.DoesNotContain(board.LeaderboardTable, r => r.UserID == "zero");
			// Afterwards the row is found by the new name and still holds Tony's 300.
			board.Rename("Tony", "Antonio");
			LeaderboardRow row = board.GetScore("Antonio");
			Assert.Equal("Antonio", row.UserName);
			Assert.Equal(300, row.Score);
		}
	}
}
