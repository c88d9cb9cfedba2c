// Stand-in for the MoPub ads plugin: each call prints one line; no ad is ever shown.
using UnityEngine;

public enum MoPubAdPosition
{
    MoPubAdPositionBottomCenter
}

public static class MoPubAds
{
    public static string _bannerAdUnitId = "banner-ad-unit";
    public static string _interstitialOnSelectionId = "interstitial-on-selection";
    public static string _interstitialOnGpEndId = "interstitial-on-gameplay-end";

    public static void initBanner(string adUnitId, MoPubAdPosition position) { Player.Print("ads: banner " + adUnitId + " made at " + position); }
    public static void showBanner() { Player.Print("ads: banner shown"); }
    public static void hideBanner() { Player.Print("ads: banner hidden"); }
    public static void destroyBanner() { Player.Print("ads: banner destroyed"); }
    public static void loadAd(string adUnitId) { Player.Print("ads: interstitial " + adUnitId + " loaded"); }
    public static void showAd(string adUnitId) { Player.Print("ads: interstitial " + adUnitId + " shown"); }
}
