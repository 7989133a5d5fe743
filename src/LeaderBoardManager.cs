/*
 * Keeps a leaderboard in memory as a list of rows, which is filled with sample rows on the first
 * GetScore. SetScore updates or adds a row. UpdateRanks then re-sorts by score descending, numbers
 * ranks from 1 and raises a rank-updated event through the GameManager. Unless the call is silent,
 * the rows are also copied into the current profile. SetScore returns early while the list is null
 * and RemoveZeros checks for null; Rename, Delete, the readers and the scorers expect the list to
 * exist, so GetScore or Clear must have run first.
 */
using System.Collections.Generic;
using Profile;
public class LeaderboardManager
{
	public List<LeaderboardRow> LeaderboardTable;
	
	
	// User_id -> LeaderboardRow
	public LeaderboardRow GetScore(string userID)
	{
		if( LeaderboardTable == null )
		{
			LeaderboardTable = new List<LeaderboardRow>();
			// Filling goes through SetScore, so the sample rows arrive already ranked. The rank
			// event is raised once per sample row, nine times.
			GenerateTestData();
		}
			
		LeaderboardRow data = LeaderboardTable.Find(l => l.UserID == userID);
		// An unknown user gets a new row that is not added to the table, with UserName and Rank
		// left at their defaults.
		if(data == null)
		{
			data = new LeaderboardRow();
			data.UserID = userID;
		}
			
		return data;
	}
	
	public void SetScore(string userID, string userName, int score, bool isFB = false, bool silent = false)
	{
		if( LeaderboardTable == null )
			return;
		LeaderboardRow data = LeaderboardTable.Find(l => l.UserID == userID);
		if(data != null)
		{
			int index = LeaderboardTable.IndexOf(data);
			data.Score = score;
			LeaderboardTable[index] = data;
			
		}else
		{
			data = new LeaderboardRow();
			data.UserID = userID;
			data.UserName = userName;
			data.isFB = isFB;
			data.Score = score;
			LeaderboardTable.Add(data);
		}
			
		// Ranks are recomputed on every call, including for an existing user whose score did not
		// change.
		UpdateRanks();
		if( !silent )
			ProfileManager.Instance.currentProfile().setLeaderboardData( getLeaderboardDataLocal(), false );
	}
	
	public void Clear()
	{
		if( LeaderboardTable != null )
			LeaderboardTable.Clear();
		else
			LeaderboardTable = new List<LeaderboardRow>();
	}
	
	public void Rename(string oldName, string newName)
	{
		// Matches the first row by UserName and sets both UserID and UserName to newName.
		LeaderboardRow data = LeaderboardTable.Find(l => l.UserName == oldName);
		if(data != null)
		{
			int index = LeaderboardTable.IndexOf(data);
			data.UserID = newName;
			data.UserName = newName;
			LeaderboardTable[index] = data;
		}			
			
	}
	
	public void GenerateTestData()
	{
		// Some sample data
		SetScore("Vito",		"Vito",			700,false, true);
		SetScore("Needles",		"Needles",		650,false, true);
		SetScore("Salvatore",	"Salvatore",	600,false, true);
		SetScore("Bonnie",		"Bonnie",		550,false, true);
		SetScore("The Rat",		"The Rat",		500,false, true);
		SetScore("Vincenzo",	"Vincenzo",		450,false, true);
		SetScore("Raffaela",	"Raffaela",		400,false, true);
		SetScore("Tony",		"Tony",			300,false, true);
		SetScore("The Barber",	"The Barber",	200,false, true);
	}
	
	public void Delete(string userID)
	{
		LeaderboardRow row = LeaderboardTable.Find(l => l.UserID == userID);
		if(row != null)
			LeaderboardTable.Remove(row);
	}
	
	private void UpdateRanks()
	{
		SortByScoreDesc();
		for(int i = 0; i < LeaderboardTable.Count; ++i)
		{
			LeaderboardTable[i].Rank = i+1;
			
		}
		EventData eventData = new EventData("OnLeaderboardRankUpdatedEvent");
		Singleton<GameManager>.Instance.EventManager.CallOnLeaderboardRankUpdatedEvent(eventData);
	}
	
	private void SortByScoreDesc()
	{
		LeaderboardTable.Sort
		(
			delegate(LeaderboardRow firstObj, LeaderboardRow secondObj){ 
				// Negating CompareTo gives descending order. List.Sort is not stable, so rows with
				// equal scores may swap places, and ranks, between calls.
				return -firstObj.Score.CompareTo(secondObj.Score); 
			}
		);
	}
	
	public List<LeaderboardElement> getLeaderboardDataLocal()
	{
		List<LeaderboardElement> list;
		list = new List<LeaderboardElement>();
		LeaderboardElement element;
		element = new LeaderboardElement();
		for(int i = 0; i < LeaderboardTable.Count; ++i)
		{
			element.scoreRank 	= LeaderboardTable[i].Rank;
			// A negative score wraps around in the uint cast; for example, -1 becomes 4294967295.
			element.scoreValue 	= (uint)LeaderboardTable[i].Score;
			element.UserID		= LeaderboardTable[i].UserID;
			element.UserNick		= LeaderboardTable[i].UserName;
			element.isFB			= LeaderboardTable[i].isFB;
			list.Add (element);
		}
		return list;
	}
	
	public void RemoveZeros()
	{
		if(LeaderboardTable != null)
		{
			// Walks backwards so that RemoveAt does not shift rows that are still to be checked.
			for(int i = LeaderboardTable.Count-1; i >=0; --i)
			{
				if(LeaderboardTable[i].Score == 0)
					LeaderboardTable.RemoveAt(i);
			}
		}
	}

	public bool ScoreInTop10( int value)
	{
		// Walks from the bottom so rank ends as the rank of the highest row beaten; e.g. 620 against
		// the sample data beats the 600 row, rank 3.
		int rank = int.MaxValue;
		for(int i = LeaderboardTable.Count-1; i >= 0; --i)
		{
			if(LeaderboardTable[i].Score < value )
				rank = LeaderboardTable[i].Rank;
		}
		// A value that beats no row leaves rank at int.MaxValue. With fewer than 10 rows, such as
		// the nine sample rows, the result is true for any value.
		if( rank < 11 || LeaderboardTable.Count < 10)
			return true;
		else
			return false;
	}

	public int BestScore()
	{
		// An empty table returns int.MinValue.
		int best = int.MinValue;
		foreach ( LeaderboardRow row in LeaderboardTable )
		{
			if(row.Score > best)
				best = row.Score;
		}
		
		return best;
	}
}
