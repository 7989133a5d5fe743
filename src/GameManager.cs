/// <summary>
/// Holds the shared event raiser and the local leaderboard; reached as Singleton&lt;GameManager&gt;.Instance
/// or GameManager.Instance.
/// </summary>
public class GameManager : Singleton<GameManager>
{
	public EventManager EventManager = new EventManager();
	public LeaderboardManager LeaderboardManager = new LeaderboardManager();
}
