/*
 * A lazily created singleton that records whether a full-screen ad is showing and keeps a callback
 * for when the player backs out of it. showFullScreenAds only stores the callback, and
 * onBackPressed runs it and clears the showing flag. Availability is read from the
 * "isAdsAvailable" PlayerPrefs string.
 */
using System;
using UnityEngine;
using Facebook;
using UnityEngine.UI;
using PopUp;

namespace Ads
{
    public class AdsManager
    {
        Action callbackFS;
        bool startShowing;
        private static AdsManager _instance;
        public static AdsManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    // AdsManager is a plain class, so it is built with new on first access rather
                    // than found in a scene.
                    _instance = new AdsManager();
                }
                return _instance;
            }
        }

        public void init()
        {
            startShowing = false;
        }

        public void setStartShowing()
        {
            startShowing = true;
        }
        public bool isStartShowing()
        {
            return startShowing;
        }

        public void showFullScreenAds(Action ev)
        {
            // Nothing is displayed here, and a later call replaces any earlier callback.
            callbackFS = ev;
        }

        public void onBackPressed()
        {
            // The callback is not cleared after it runs, so every later back press runs it again
            // until a new one is stored.
            if (callbackFS != null)
            {
                callbackFS();
            }

            startShowing = false;
        }

        public void chechForAdsAvailable()
        {
            if (PlayerPrefs.GetString("isAdsAvailable") == "false")
            {
                return;
            }
        }

        public bool isAdsAvailable()
        {
            // Only the exact string "false" turns ads off. A missing key reads as an empty string,
            // so ads count as available by default.
            if (PlayerPrefs.GetString("isAdsAvailable") == "false")
            {
                return false;
            }
            return true;
        }
}
}
