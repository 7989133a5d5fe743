/*
 * Shows a bottom-of-screen AdMob banner that hides and shows on global ad events, and can build a
 * device identifier from the Android secure id. Start creates and loads the banner, then
 * subscribes ShowAd to the static show/hide events, and OnDestroy undoes both. The banner is
 * hidden right after loading, so it appears only once a show event arrives. GetAndroidAdMobID
 * reads the Android id through JNI and passes it to Md5Sum, which returns the hash as hex text.
 */
using UnityEngine;

using System;
using GoogleMobileAds.Api;
using System.Security.Cryptography;
using System.Text;

public class AdMobManager : MonoBehaviour {

    public string AndroidAdUnitID;
    
    [Header("Publishers")]
    [Space(20)]
    [SerializeField]
    public AdMobUnit[] UnitsList;

    private BannerView bannerView;



    void Start () {
        RequestBanner();

        // The events are static, so they keep a reference to this component until OnDestroy
        // removes these handlers.
        EventManager.OnShowAdsEvent += OnShowAdsEvent;
        EventManager.OnHideAdsEvent += OnHideAdsEvent;
    }

    private void RequestBanner()
    {
        string adAdMobID = "unexpected_platform";

        adAdMobID = AndroidAdUnitID;

        // Create a standard banner at the bottom of the screen.
        this.bannerView = new BannerView(
            adAdMobID,
            AdSize.Banner,
            AdPosition.Bottom);

        // Register for ad events.
        this.bannerView.OnAdLoaded += this.HandleOnAdLoaded;
        this.bannerView.OnAdFailedToLoad += this.HandleOnAdFailedToLoad;
        
        // Load a banner ad.
        AdRequest request = new AdRequest.Builder().Build();
        // The request is sent before the Hide below, so the ad can load while it stays off screen.
        this.bannerView.LoadAd(request);
        ShowAd(false);
    }

    void OnShowAdsEvent(EventData data)
    {
        ShowAd(true);
    }

    void OnHideAdsEvent(EventData data)
    {
        ShowAd(false);
    }

    public void ShowAd(bool state)
    {
        // The null check lets show or hide events that arrive before RequestBanner, or after a
        // failed creation, pass without effect.
        if (bannerView != null)
            if (state)
            {
                bannerView.Show();
            }
            else
            {
                bannerView.Hide();
            }
    }

    private void OnDestroy()
    {
        EventManager.OnShowAdsEvent -= OnShowAdsEvent;
        EventManager.OnHideAdsEvent -= OnHideAdsEvent;


        if (bannerView != null)
        {
            this.bannerView.OnAdLoaded -= this.HandleOnAdLoaded;
            this.bannerView.OnAdFailedToLoad -= this.HandleOnAdFailedToLoad;
            this.bannerView.Destroy();
        }
    }

    private void HandleOnAdLoaded(object sender, EventArgs args)
    {

    }

    private void HandleOnAdFailedToLoad(object sender, EventArgs args)
    {
        // Only logs the failure; no retry is made, so the banner stays empty until the component
        // is recreated.
        print("Load failed. Result:" + args.ToString());
    }

    // Returns unique ID for Android
    public string GetAndroidAdMobID()
    {
        // Walks UnityPlayer.currentActivity to its ContentResolver, which
        // Settings.Secure.getString needs to read the "android_id" value.
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver");
        AndroidJavaObject secure = new AndroidJavaObject("android.provider.Settings$Secure");
        string deviceId = secure.CallStatic<string>("getString", contentResolver, "android_id");

        return Md5Sum(deviceId).ToUpper();
    }

    // MD5 hash
    public string Md5Sum(string strToEncrypt)
    {
        System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);

        // hash bytes
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);

        // Convert the hash bytes to a string (base 16)
        string hashString = "";

        // Each of the 16 hash bytes becomes two lowercase hex digits; for example byte 10 gives
        // "a", which PadLeft makes "0a".
        for (int i = 0; i < hashBytes.Length; i++)
        {
            hashString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
    }



}
