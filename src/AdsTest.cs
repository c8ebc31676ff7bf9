/*
 * Static helpers start ad sessions, show or cache banner and interstitial ads, and open store
 * pages or an exit alert. Most calls run only on the Android runtime. The tracker session is
 * started before its "inapp" module is cached, and _ShowLeadboltIntertestial later loads that
 * module. LoadAdnetwork alternates between two interstitial sources using a flag saved in
 * PlayerPrefs, so the alternation carries over between runs. Of the static fields, only
 * LeadboltAppID and _AppPackage are read here.
 */
using AppTrackerUnitySDK;
using UnityEngine;
 
public class AdsTest
{
    public static string UnityAdsId = string.Empty;
    public static string LeadboltAppID = "YOUR_LEADBOLT_APP_ID";
    public static string FlurryAnalyticsID = string.Empty;
    public static string AdColonyAppID = string.Empty;
    public static string AdColonyAppVersion = "version:1.0,store:google";
    public static string AdColonyZoneID = string.Empty;
    public static string AdTapsyID = string.Empty;
    public static string _AppName = "Ultimate Tractor Simulator";
    public static string _AppPackage = "com.dorvadex.ultimate.tractor.simulator";
    public static string _Email = string.Empty;
    public static string _Build_Version = "1,1.0";
    /// <summary>
    /// Sets up text-to-speech, starts the tracker session, caches its "inapp" module and starts
    /// Chartboost, all only on Android.
    /// </summary>
    public static void InitializAds()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            EtceteraAndroid.initTTS();
            AppTrackerAndroid.startSession(LeadboltAppID);
            AppTrackerAndroid.loadModuleToCache("inapp");
            ChartboostSDK.CBExternal.init();
        }             
    }
 
    /// <summary>
    /// Does the same session steps as InitializAds, but skips the text-to-speech setup and the
    /// platform check.
    /// </summary>
    public static void StartSessionLeadbolt()
    {
        AppTrackerAndroid.startSession(LeadboltAppID);
        AppTrackerAndroid.loadModuleToCache("inapp");
        ChartboostSDK.CBExternal.init();
    }
 
    public static void _ShowAdMobBanner()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.Universal_SmartBanner, AdmobAd.AdLayout.Bottom_Centered);
            AdmobAd.Instance().ShowBannerAd();
        }
    }
 
    /// <summary>
    /// Passing true hides the banner and false shows it again; the call does nothing off Android.
    /// </summary>
    public static void _HideAdMobBanner(bool isHidden)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (isHidden)
                AdmobAd.Instance().HideBannerAd();
            else
                AdmobAd.Instance().ShowBannerAd();
        }
    }
 
    public static void _ShowAdmobIntertitial()
    {
        AdmobAd.Instance().LoadInterstitialAd(false);
    }
 
    public static void _ShowChartboostIntertitial()
    {
        ChartboostSDK.CBExternal.showInterstitial(ChartboostSDK.CBLocation.Default);
    }
 
    public static void _ShowLeadboltIntertestial()
    {
        AppTrackerAndroid.loadModule("inapp");
    }
 
    public static void _LoadChartboostGameOver()
    {
        ChartboostSDK.CBExternal.cacheInterstitial(ChartboostSDK.CBLocation.Default);
    }
 
    public static void LoadLeadbolt()
    {
        AppTrackerAndroid.startSession(LeadboltAppID);
        AppTrackerAndroid.loadModuleToCache("inapp");
    }
 
    public static void LoadAdnetwork()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // GetInt returns 0 for a key never set, so the first call shows the tracker
            // interstitial and stores 1. The next call loads the AdmobAd interstitial and stores
            // 0, so calls one, two and three go tracker, AdmobAd, tracker. A stored value other
            // than 0 or 1 matches neither branch.
            if (PlayerPrefs.GetInt("Adflag") == 0)
            {
                PlayerPrefs.SetInt("Adflag", 1);
                AdsTest._ShowLeadboltIntertestial();
            }
            else if (PlayerPrefs.GetInt("Adflag") == 1)
            {
                AdmobAd.Instance().LoadInterstitialAd(false);
                PlayerPrefs.SetInt("Adflag", 0);
            }
        }
    }
    
    public static void ExitDialog()
    {
        EtceteraAndroid.showAlert("Alert", "Are You Sure You Want to Exit?", "Yes", "Not Now");
    }
 
    public static void MoreApps()
    {
        Application.OpenURL("market://search?q=pub:Dorvadex");
    }
 
    public static void RateUs()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Builds the store details link from _AppPackage.
            Application.OpenURL("market://details?id=" + _AppPackage);
        }
    }
    /// <summary>
    /// Repeats LoadLeadbolt, but only on Android.
    /// </summary>
    public static void LoadLeadBolt()
    {
        if (Application.platform == RuntimePlatform.Android)
        {           
            AppTrackerAndroid.startSession(LeadboltAppID);
            AppTrackerAndroid.loadModuleToCache("inapp");
        }
    }   
}
