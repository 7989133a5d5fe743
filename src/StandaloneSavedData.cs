/*
 * A serializable record of one player's standalone save. NeedShowTutorial is nullable, so "never
 * set" stays distinct from false.
 */
using System.Collections.Generic;
using UnityEngine;

using Profile;

/// <summary>
/// Save data in the standalone.
/// </summary>
[System.Serializable]
public class StandaloneSavedData
{
    public string PlayerName;

    public CardCombinations Combinations;

    public List<LeaderboardRow> LeaderboardData;
    public Dictionary<string, AchievementElement> AchievementsData;
    public Dictionary<string, float> StatsList;

    public bool? NeedShowTutorial;

    /// <summary>
    /// These settings are stored as ints rather than bools.
    /// </summary>
    public int Music;
    public int Sound;
    public int FullScreen;
}
