using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
	/// <summary>Games played through the start from seeded deals with scripted drags (issue 4).</summary>
	public class GameTests
	{
		const string Begin = "wait 1; click btn_Play; wait 1; click cont_SwipePanel/btn_Play; wait 1; ";

		/// <summary>"ab>cd" drags card ab onto card cd, a trailing * then shows the hand's popup; other items are commands.</summary>
		static string Play(string script)
		{
			return string.Join("; ", script.Split(',').Select(t => !t.Contains('>') ? t : "drag " + t.TrimEnd('*').Replace('>', ' ')
				+ "; wait 0.7" + (t.EndsWith("*") ? "; show popup_hand(Clone)/RightText; wait 0.7" : "")));
		}

		static string Text(string output, string name)
		{
			return Regex.Match(output, Regex.Escape(name) + @": .*\n  text: (.*)\n").Groups[1].Value;
		}

		/// <summary>The loss comes with the last drag, after the marker shown before it.</summary>
		static void LostOnTheLastDrag(string output)
		{
			Assert.Single(Regex.Matches(output, "audio: play looseSound"));
			Assert.True(output.IndexOf("audio: play looseSound") > output.IndexOf("txt_PointsBest: active"));
			Assert.Equal("No more moves!", Text(output, "popup_loose(Clone)"));
		}

		[Fact]
		public void SeededGameIsPlayedToTheSummaryAndTheLeaderboard()
		{
			string[] faces = "05 xj 15 x10 25 p10 36 x2 47 pq 58 c2 69 x6".Split(' ');
			string output = Start.Run(Begin + "dump; show cards_cont; show 04" + string.Concat(faces.Where((f, i) => i % 2 == 0).Select(c => "; show " + c)) + "; "
				+ Play("25>15,36>05,69>35,05>68,68>35*,show txt_Points,58>04,57>24,15>47,04>47,46>03,45>14,67>44,34>03,14>03,show popup_achievement(Clone)/txt_title,"
				+ "44>02,24>02,56>43,23>33,43>55,33>55,66>01,13>54,65>32,64>54,54>32,22>01,42>12,63>53,53>31,12>31,01>41,41>00,62>30,52>40,21>11,11>51,40>51,61>50,"
				+ "10>60,30>20,show txt_PointsBest,50>60")
				+ "; wait 0.5; show popup_loose(Clone); wait 2; type input_name Ann; wait 1; dump; show txt_NewBest; click btn_PlayAgain; wait 1; show txt_Points; show 05",
				"--seed", "61").Replace("\r", "");
			Assert.DoesNotContain("exception:", output);
			Assert.DoesNotContain("error:", output);
			// The deal: 52 cards in columns of 6, 6, 6, 7, 8, 9, 10, the last of each face up, and the seven empty slots.
			string names = string.Join(" ", new[] { 6, 6, 6, 7, 8, 9, 10 }.SelectMany((n, c) => Enumerable.Range(0, n).Select(r => c + "" + r)));
			Assert.Contains("children: " + names + string.Concat(Enumerable.Range(0, 7).Select(i => " empty Card " + i)) + "\n", output);
			Assert.Matches(@"cards_cont/04: active.*\n  children: back\n", output);
			for (int i = 0; i < faces.Length; i += 2)
				Assert.Matches("cards_cont/" + faces[i] + @": active.*\n  children: back " + faces[i + 1] + "\n", output);
			Assert.Contains("pnl_Left/txt_Points: 0\nUI Root/pnl_Left/txt_Multiplier: 1\nUI Root/pnl_Right/txt_PointsBest: 0\n", output);
			Assert.Contains("tasks_cont/task(Clone)/title_txt: Two Pairs\n", output);
			Assert.Contains("tasks_cont/task(Clone)/title_txt: Royal Flush\n", output);
			// A hand, its points and an achievement's popup.
			Assert.Equal("Pair +2", Text(output, "popup_hand(Clone)/RightText"));
			Assert.Equal("2", Text(output, "txt_Points"));
			Assert.Equal("No Suit Left", Text(output, "popup_achievement(Clone)/txt_title"));
			// No move left: the loss, the name for the top ten, the summary and the leaderboard.
			LostOnTheLastDrag(output);
			Assert.Contains("SummaryRoot/pnl_GameOver/txt_Score: 125\n", output);
			Assert.Contains("SummaryRoot/pnl_GameOver/txt_BestScore: 125\n", output);
			Assert.Contains("btn_Leaderboard1/cont_lines/pref_lineLeaderboard_4/txt_Name: Ann\n", output);
			Assert.Contains("btn_Leaderboard1/cont_lines/pref_lineLeaderboard_4/txt_Score: 125\n", output);
			// Off the phone "new best" needs a score above the leaderboard's best (700).
			Assert.Contains("txt_NewBest: inactive", output);
			// Play again: a new deal with 0 points.
			Assert.Matches(@"txt_Points: active.*\n  text: 0\n  children: \nGame/GamePrefab/cards_cont/05: active.*\n  children: back x6\n", output);
		}

		[Fact]
		public void HandsScoreAtTheMultiplierSixCardsAreRefusedAndTheTenthHandEndsTheGame()
		{
			string output = Start.Run(Begin + Play("69>47,25>58,58>36,47>36*,68>35,67>24,24>15,35>15*,14>05,05>13,23>04,13>04*,46>66,12>34,03>45,11>22,66>34,"
				+ "show 45,45>34,show 45,65>45,64>34*,45>57,63>02,57>62*,56>02,22>02*,44>01,55>21,10>33,43>54,61>54,01>54*,33>60,60>32,32>53*,00>42,42>21,21>41*,"
				+ "40>31,52>20,31>51,show txt_PointsBest,51>20")
				+ "; wait 0.5; show popup_loose(Clone); wait 2.5; show txt_Multiplier; show task(Clone)/tickgreen; show pnl_GameOver/txt_Score; show txt_NewBest",
				"--seed", "239", "--mobile").Replace("\r", "");
			Assert.DoesNotContain("exception:", output);
			Assert.DoesNotContain("error:", output);
			// Each hand's best type and its points at the multiplier; a new type (not a pair, not a repeat) raises it after scoring.
			Assert.Equal(new[] { "Pair +2", "Pair +2", "Two Pairs +5", "Pair +4", "Flush +20", "Three of a Kind +21", "Two Pairs +20", "Pair +8", "Straight +40" },
				Regex.Matches(output, @"RightText: .*\n  text: (.*)\n").Select(m => m.Groups[1].Value));
			Assert.Equal(4, Regex.Matches(output, "audio: play multiplierSound").Count);
			Assert.Equal("5", Text(output, "txt_Multiplier"));
			Assert.Matches("task\\(Clone\\)/tickgreen: active", output);
			// Two cards onto four would make six: refused, the card goes back and stays a stack of its own.
			string[] at = Regex.Matches(output, @"cards_cont/45: active at \(([^,]+,[^,]+),").Select(m => m.Groups[1].Value).ToArray();
			Assert.Equal(2, at.Length);
			Assert.Equal(at[0], at[1]);
			// The tenth hand (a high card) leaves seven cards or fewer; on the phone a score above the old best is a new best.
			LostOnTheLastDrag(output);
			Assert.Equal("122", Text(output, "pnl_GameOver/txt_Score"));
			Assert.Contains("txt_NewBest: active", output);
		}
	}
}
