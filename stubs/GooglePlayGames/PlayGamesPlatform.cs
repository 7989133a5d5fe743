// Stand-in for Play Games' PlayGamesPlatform: leaderboards and achievements of the local platform
// (Social.Active); an incremental achievement counts 100 steps, so a step is one percent.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

		public ILeaderboard CreateLeaderboard() { return Social.Active.CreateLeaderboard(); }

		public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
		{
			Services.Data.Achievements.TryGetValue(achievementID, out double done);
			Social.ReportProgress(achievementID, Math.Min(100, done + steps), callback);
		}
	}
}
