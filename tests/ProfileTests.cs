/*
 * Checks the profile classes in-process against the game's stats and achievements JSON, read from
 * the Resources folder under the test binaries' directory. NewProfile first points the static
 * Application.persistentDataPath at a new temporary folder, then builds a profile named "p" from
 * both files. The deletion test calls it only for that path change, before using the shared
 * ProfileManager.Instance.
 */
using System;
using System.IO;
using System.Linq;
using Profile;
using Xunit;

namespace Game.Tests
{
	/// <summary>The profile's lists, read from the game's JSON data, in-process.</summary>
	public class ProfileTests
	{
		static string Data(string file) { return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", file)); }

		static ProfileData NewProfile()
		{
			// The path is static, so this replaces it for every later use in the test run, not
			// just for this profile.
			UnityEngine.Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
			return new ProfileData("p", Data("stats.json"), Data("achievements.json"));
		}

		[Fact]
		public void AchievementsAreReadFromTheList()
		{
			ProfileData p = NewProfile();
			Assert.Equal(12, p.getAchievementsList().Count);
			AchievementElement gamut = p.getAchievementsList()["RunTheGamut"];
			Assert.Equal(9, gamut.valueMax);
			Assert.Equal(0, gamut.valueCurrent);
			Assert.Equal(0, p.getDoneAchievementsCount());
		}

		[Fact]
		public void DeletingAProfileKeepsTheCurrentOneOrTakesTheOneBefore()
		{
			NewProfile();
			ProfileManager profiles = ProfileManager.Instance;
			foreach (string name in new[] { "A", "B", "C" })
				profiles.addNewProfile(name, Data("stats.json"), Data("achievements.json"));
			// Deleting A, which is not current, leaves C current; deleting the current C then
			// moves to B, the profile added before it.
			profiles.setCurrentProfileByName("C");
			profiles.delProfile("A");
			Assert.Equal("C", profiles.currentProfile().name);
			profiles.delProfile("C");
			Assert.Equal("B", profiles.currentProfile().name);
		}

		[Fact]
		public void StatsKeepOnlyTheListedIds()
		{
			ProfileData p = NewProfile();
			Assert.Equal(new[] { "PK_TotalGames", "PK_BestScore", "PK_HandsMade", "PK_HighestHandScore", "PK_HighestMulti", "PK_HighestRank", "PK_MostHandsInGame" },
				p.getStatsList().Keys.ToArray());
			// An id that is not in the stats list is ignored: reading it gives 0 and adds no key.
			p.UpdateStat("PK_BestScore", 420);
			p.UpdateStat("PK_Unknown", 5);
			Assert.Equal(420f, p.GetStat("PK_BestScore"));
			Assert.Equal(0f, p.GetStat("PK_Unknown"));
			Assert.False(p.getStatsList().ContainsKey("PK_Unknown"));
		}
	}
}
