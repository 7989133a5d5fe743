// Stand-in for Play Games' PlayGamesPlatform: leaderboards and achievements of the local platform
// (Social.Active); an incremental achievement counts the steps set up for it (TotalSteps, else 100).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

		/// <summary>The steps of each incremental achievement, as the game's console sets them up.</summary>
		public static readonly Dictionary<string, int> TotalSteps = new Dictionary<string, int>();

		public ILeaderboard CreateLeaderboard() { return Social.Active.CreateLeaderboard(); }

		public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
		{
			Services.Data.Achievements.TryGetValue(achievementID, out double done);
			int total = TotalSteps.TryGetValue(achievementID, out int n) ? n : 100;
			Social.ReportProgress(achievementID, Math.Min(100, done + 100.0 * steps / total), callback);
		}
	}
}
