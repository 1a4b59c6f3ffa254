// Stand-ins for the ad services, Unity Ads and AppLovin (not the services themselves): no ad network
// is reached here; each logs what it would show, and a shown video always plays to its end.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialised;
        public static void Initialize(string gameId) { initialised = true; Debug.Log("[Unity Ads] initialised: " + gameId); }
        public static bool IsReady() { return initialised; }
        public static void Show(string zoneId, ShowOptions options)
        {
            Debug.Log("[Unity Ads] shows a video ad");
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
        /// <summary>Host: back to not initialised, as a new app start.</summary>
        public static void Reset() { initialised = false; }
    }
}

public static class AppLovin
{
    static bool initialised, preloaded;
    public static void InitializeSdk() { initialised = true; Debug.Log("[AppLovin] SDK initialised"); }
    public static void PreloadInterstitial() { if (initialised) preloaded = true; }
    public static bool HasPreloadedInterstitial() { return preloaded; }
    public static void ShowInterstitial()
    {
        Debug.Log(preloaded ? "[AppLovin] shows an interstitial" : "[AppLovin] no interstitial loaded");
        preloaded = false;
    }
    /// <summary>Host: back to not initialised, as a new app start.</summary>
    public static void Reset() { initialised = false; preloaded = false; }
}
