// Stand-in for UnityEngine.Social and its local platform: signing in signs in this machine's user;
// scores (the best per leaderboard) and achievement progress are kept by Services and answered from there.
using System;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		/// <summary>
		/// Is read-only in this stub, while Unity's Social.Active can also be set, which is how
		/// another platform is made active.
		/// </summary>
		public static ISocialPlatform Active { get; } = new Local();
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) { Active.LoadUsers(userIDs, callback); }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	internal class Local : ISocialPlatform
	{
		class User : ILocalUser
		{
			public string userName { get; private set; } = "";
			public string id { get; private set; } = "";
			public bool authenticated { get; private set; }

			public void Authenticate(Action<bool> callback)
			{
				id = Services.Data.UserId;
				userName = Services.UserName;
				authenticated = true;
				Services.Later(() => callback(true));
			}
		}

		class Score : IScore
		{
			public string userID { get; set; }
			public long value { get; set; }
			public int rank { get; set; }
		}

		class Achievement : IAchievement
		{
			public string id { get; set; }
			public double percentCompleted { get; set; }
			public bool completed { get { return percentCompleted >= 100; } }
		}

		class Leaderboard : ILeaderboard
		{
			public string id { get; set; }
			public TimeScope timeScope { get; set; }
			public UserScope userScope { get; set; }
			public IScore localUserScore { get; private set; }
			public IScore[] scores { get; private set; } = new IScore[0];

			public void LoadScores(Action<bool> callback)
			{
				ILocalUser me = Social.localUser;
				bool ok = me.authenticated && id != null;
				if (ok)
				{
					bool has = Services.Data.Scores.TryGetValue(id, out long best);
					localUserScore = new Score { userID = me.id, value = best, rank = has ? 1 : 0 };
					scores = has ? new[] { localUserScore } : new IScore[0];
				}
				Services.Later(() => callback(ok));
			}
		}

		readonly User user = new User();

		public ILocalUser localUser { get { return user; } }

		public ILeaderboard CreateLeaderboard() { return new Leaderboard(); }

		public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
		{
			IUserProfile[] found = user.authenticated && userIDs.Contains(user.id) ? new IUserProfile[] { user } : new IUserProfile[0];
			Services.Later(() => callback(found));
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			bool ok = user.authenticated;
			if (ok && (!Services.Data.Scores.TryGetValue(board, out long best) || score > best))
			{
				Services.Data.Scores[board] = score;
				Services.Save();
			}
			Services.Later(() => callback(ok));
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			bool ok = user.authenticated;
			if (ok && (!Services.Data.Achievements.TryGetValue(achievementID, out double done) || progress > done))
			{
				Services.Data.Achievements[achievementID] = progress;
				Services.Save();
			}
			Services.Later(() => callback(ok));
		}

		public void LoadAchievements(Action<IAchievement[]> callback)
		{
			IAchievement[] list = user.authenticated
				? Services.Data.Achievements.Select(a => (IAchievement)new Achievement { id = a.Key, percentCompleted = a.Value }).ToArray()
				: new IAchievement[0];
			Services.Later(() => callback(list));
		}
	}
}
