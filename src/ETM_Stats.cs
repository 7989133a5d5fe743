/// <summary>
/// Keys of the game's statistics, from total games to highest hand score.
/// </summary>
public enum ETM_Stats
{
	TotalGames,
	BestScore,
	HighestMulti,
	HighestRank,
	Takedowns,
	Hands_made,
	Most_hands_in_a_game,
	Highest_hand_score
}
