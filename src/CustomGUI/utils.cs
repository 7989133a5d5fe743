using UnityEngine;

// Nested in CustomGUI, its only caller, so a global Util does not hide FBUtil.Util from ProfileManager.
namespace CustomGUI.Util
{
	public class utils
	{
		/// <summary>
		/// The GUIText named name in go's hierarchy, inactive objects included; null if none.
		/// </summary>
		public static GUIText getGUITextObject(string name, GameObject go)
		{
			foreach(GUIText text in go.GetComponentsInChildren<GUIText>(true))
			{
				if(text.name == name)
				{
					return text;
				}
			}
			return null;
		}
	}
}
