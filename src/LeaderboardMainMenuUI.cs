using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The PC list of a main-menu leaderboard panel. It keeps the entries; the rows
/// "pref_lineLeaderboard_&lt;i&gt;" under Grid show a window of them, which LocateItemByName moves.
/// The player's row is marked by the panel's "spr_backPlayer", 31 units below it.
/// </summary>
public class LeaderboardMainMenuUI : MonoBehaviour
{
	public UIGrid Grid;
	private List<string[]> items = new List<string[]>();
	private int player = -1;
	private int first;

	public void ClearList()
	{
		items.Clear();
		player = -1;
		first = 0;
		Refresh();
	}

	public void Add(string rank, string nick, string score, bool isPlayer)
	{
		if(isPlayer)
			player = items.Count;
		items.Add(new string[] { rank, nick, score });
		Refresh();
	}

	/// <summary>
	/// Scrolls the entry of nick into the rows, as near the middle as the list allows.
	/// </summary>
	public void LocateItemByName(string nick)
	{
		int i = items.FindIndex(e => e[1] == nick);
		if(i >= 0)
		{
			int rows = Grid.transform.childCount;
			first = Mathf.Clamp(i - rows / 2, 0, Mathf.Max(0, items.Count - rows));
			Refresh();
		}
	}

	private void Refresh()
	{
		Transform back = transform.parent.Find("spr_backPlayer");
		back.gameObject.SetActive(false);
		for(int i = 0; i < Grid.transform.childCount; i++)
		{
			Transform row = Grid.transform.Find("pref_lineLeaderboard_" + i);
			int n = first + i;
			row.gameObject.SetActive(n < items.Count);
			if(n >= items.Count)
				continue;
			row.Find("txt_num").GetComponent<UILabel>().text = items[n][0];
			row.Find("txt_Name").GetComponent<UILabel>().text = items[n][1];
			row.Find("txt_Score").GetComponent<UILabel>().text = items[n][2];
			if(n == player)
			{
				back.localPosition = new Vector3(back.localPosition.x, row.localPosition.y - 31, back.localPosition.z);
				back.gameObject.SetActive(true);
			}
		}
	}
}
