// Stand-in for UnityEngine.SocialPlatforms' interfaces and enums (the members the scripts use).
using System;

namespace UnityEngine.SocialPlatforms
{
	public enum TimeScope { AllTime }
	public enum UserScope { Global }

	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
	}

	public interface IScore
	{
		string userID { get; }
		long value { get; }
		int rank { get; }
	}

	public interface IAchievement
	{
		string id { get; set; }
		double percentCompleted { get; set; }
		bool completed { get; }
	}

	public interface ILeaderboard
	{
		string id { get; set; }
		TimeScope timeScope { get; set; }
		UserScope userScope { get; set; }
		void LoadScores(Action<bool> callback);
		IScore localUserScore { get; }
		IScore[] scores { get; }
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void LoadAchievements(Action<IAchievement[]> callback);
		ILeaderboard CreateLeaderboard();
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	/// <summary>
	/// Is an empty internal class in this stub, while Unity's GameCenterPlatform is a public
	/// ISocialPlatform for Game Center.
	/// </summary>
	internal static class GameCenterPlatform { }
}
