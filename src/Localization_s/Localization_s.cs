using UnityEngine;

namespace Localization_s
{
	/**
	* Localization object class deifnition.
	* When any function want to get a string it should get call 
	* by it's constant name.
	 */
	public class Localization_s : MonoBehaviour 
	{
		/// <summary>
		/// Returns the constant name unchanged, so the names themselves are the displayed text.
		/// </summary>
		public string getString(string constName)
		{
			return constName;
		}
		
		#region static functions

		public static string getMoreGamesURL() 
		{ 
			return "http://www.moregames.example"; 
		}
		
		#endregion
	}
}
