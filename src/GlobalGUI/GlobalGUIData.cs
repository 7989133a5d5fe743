/*
 * Holds two shared GUI flags in one object that is created on first use and reached through
 * Instance.
 */
using UnityEngine;


namespace GlobalGUI
{
    public class GlobalGUIData
    {
        private static GlobalGUIData _instance = null;
        public bool verticalInterface = false;
        public bool removeAds = false;

        public static GlobalGUIData Instance
        {
            get
            {
                // The first read creates the object, and every later read returns that same one.
                if (_instance == null)
                    _instance = new GlobalGUIData();
                return _instance;
            }
        }

    }
}
