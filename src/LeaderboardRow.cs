/*
 * Plain serializable record holding one leaderboard entry's fields, with no logic.
 */
using UnityEngine;

[System.Serializable]
public class LeaderboardRow
{
    public int ID;
    public string UserName;
    public string UserID;
    public int Score;
    public int Rank;
    public bool isFB;
}
