// Stand-in for the Prime31 plug-ins (AdMob, Google Play Game Services, Google in-app billing): each
// call is logged. Play Games signs in when asked. The store answers unpaid: a purchase grants nothing.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
    public enum AdMobAndroidAd { phone320x50, tablet300x250, tablet468x60, tablet728x90, smartBanner }

    public enum AdMobAdPlacement { TopLeft, TopCenter, TopRight, Centered, BottomLeft, BottomCenter, BottomRight }

    public static class AdMobAndroid
    {
        static bool bannerCreated;

        static AdMobAndroid() { Engine.Resetting += () => bannerShown = bannerCreated = false; }

        public static bool bannerShown { get; private set; }

        public static void createBanner(string adUnitId, AdMobAndroidAd type, AdMobAdPlacement placement)
        {
            bannerShown = bannerCreated = true;
            Debug.Log("AdMobAndroid.createBanner(" + adUnitId + ", " + type + ", " + placement + ")");
        }

        public static void hideBanner(bool shouldHide)
        {
            bannerShown = bannerCreated && !shouldHide;
            Debug.Log("AdMobAndroid.hideBanner(" + shouldHide + ")");
        }

        public static void requestInterstitial(string adUnitId) { Debug.Log("AdMobAndroid.requestInterstitial(" + adUnitId + ")"); }

        /// <summary>
        /// Always true here, even with no interstitial requested or loaded; the plug-in reports
        /// true only once an interstitial has finished loading.
        /// </summary>
        public static bool isInterstitialReady() { return true; }

        public static void displayInterstitial() { Debug.Log("AdMobAndroid.displayInterstitial()"); }
    }

    public static class PlayGameServices
    {
        static bool signedIn;

        static PlayGameServices() { Engine.Resetting += () => signedIn = false; }

        public static bool isSignedIn() { return signedIn; }

        public static void attemptSilentAuthentication()
        {
            signedIn = true;
            Debug.Log("PlayGameServices.attemptSilentAuthentication(): signed in");
        }

        public static void authenticate()
        {
            signedIn = true;
            Debug.Log("PlayGameServices.authenticate(): signed in");
        }

        public static void showLeaderboards() { Debug.Log("PlayGameServices.showLeaderboards()"); }

        public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
        {
            Debug.Log("PlayGameServices.unlockAchievement(" + achievementId + ")");
        }

        public static void submitScore(string leaderboardId, long score)
        {
            Debug.Log("PlayGameServices.submitScore(" + leaderboardId + ", " + score + ")");
        }
    }

    public static class GoogleIAB
    {
        public static void init(string publicKey) { Debug.Log("GoogleIAB.init()"); }

        public static void queryInventory(string[] skus) { Debug.Log("GoogleIAB.queryInventory(" + string.Join(", ", skus) + ")"); }

        public static void purchaseProduct(string sku)
        {
            Debug.Log("GoogleIAB.purchaseProduct(" + sku + "): unpaid, nothing is granted");
        }
    }
}
