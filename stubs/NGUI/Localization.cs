// Stand-in for NGUI's Localization (the key table read from Resources/Localization.csv next to the
// program: a header `KEY,Language` and one key a row) and UILocalize (a label showing a key's text).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public static class Localization
{
	static Dictionary<string, string> mDict;

	/// <summary>The text of key in the table's first language, or the key itself when it has none.</summary>
	public static string Get(string key)
	{
		if (mDict == null) mDict = Load(Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.csv"));
		string v;
		return key != null && mDict.TryGetValue(key, out v) ? v : key;
	}

	static Dictionary<string, string> Load(string path)
	{
		var dict = new Dictionary<string, string>();
		if (!File.Exists(path)) { Debug.LogWarning("Localization table not found: " + path); return dict; }
		bool header = true;
		foreach (List<string> row in Rows(File.ReadAllText(path)))
		{
			if (!header && row.Count > 1 && row[0].Length > 0) dict[row[0]] = row[1].Replace("\\n", "\n");
			header = false;
		}
		return dict;
	}

	/// <summary>CSV rows: fields split by commas, quoted fields may hold commas, line breaks and "" for a quote.</summary>
	static IEnumerable<List<string>> Rows(string s)
	{
		var row = new List<string>();
		var cell = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < s.Length; i++)
		{
			char c = s[i];
			if (quoted)
			{
				if (c != '"') cell.Append(c);
				else if (i + 1 < s.Length && s[i + 1] == '"') { cell.Append('"'); i++; }
				else quoted = false;
			}
			else if (c == '"') quoted = true;
			else if (c == ',') { row.Add(cell.ToString()); cell.Clear(); }
			else if (c == '\n') { row.Add(cell.ToString()); cell.Clear(); yield return row; row = new List<string>(); }
			else if (c != '\r') cell.Append(c);
		}
		row.Add(cell.ToString());
		if (row.Count > 1 || row[0].Length > 0) yield return row;
	}
}

public class UILocalize : MonoBehaviour
{
	string mKey;

	/// <summary>Setting the key shows its text at once when this component is enabled (and on every OnEnable).</summary>
	public string key
	{
		get { return mKey; }
		set { mKey = value; if (isActiveAndEnabled) OnEnable(); }
	}

	/// <summary>The text the label on this object shows.</summary>
	public string value { set { UILabel label = GetComponent<UILabel>(); if (label != null) label.text = value; } }

	void OnEnable() { if (!string.IsNullOrEmpty(mKey)) value = Localization.Get(mKey); }
}
