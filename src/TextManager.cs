using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts, one "key=text" a line in Resources/Lang/&lt;language&gt;.txt.
/// </summary>
public class TextManager
{
	private static Dictionary<string, string> texts = new Dictionary<string, string>();

	public static void LoadLanguage(string lang)
	{
		texts.Clear();
		TextAsset asset = Resources.Load("Lang/" + lang) as TextAsset;
		foreach(string line in asset.text.Split('\n'))
		{
			int i = line.IndexOf('=');
			if(i > 0)
			{
				texts[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
			}
		}
	}

	/// <summary>
	/// An unknown key returns the key itself.
	/// </summary>
	public static string GetText(string key)
	{
		string text;
		return texts.TryGetValue(key, out text) ? text : key;
	}
}
