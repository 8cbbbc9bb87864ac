// Stand-ins for the offerwall and input plug-ins: TapjoyAndroid and IgaworksUnityPluginAOS log
// each call; TouchControlsKit keeps the sensitivity it is given; bTouch holds the touch state of the
// named on-screen buttons, which the Player presses and releases.
using System.Collections.Generic;
using UnityEngine;

public static class TapjoyAndroid
{
    public static void init(string appId, string secretKey) { Debug.Log("TapjoyAndroid.init(" + appId + ")"); }
    /// <summary>
    /// Only logs here, unlike Tapjoy, whose showOffers opens its offer wall on screen.
    /// </summary>
    public static void showOffers() { Debug.Log("TapjoyAndroid.showOffers()"); }
    public static void spendTapPoints(int points) { Debug.Log("TapjoyAndroid.spendTapPoints(" + points + ")"); }
}

public static class IgaworksUnityPluginAOS
{
    public static void InitPlugin() { Debug.Log("IgaworksUnityPluginAOS.InitPlugin()"); }

    public static class Common
    {
        public static void startApplication() { Debug.Log("IgaworksUnityPluginAOS.Common.startApplication()"); }
        public static void startSession() { Debug.Log("IgaworksUnityPluginAOS.Common.startSession()"); }
        public static void endSession() { Debug.Log("IgaworksUnityPluginAOS.Common.endSession()"); }
        public static void setUserId(string userId) { Debug.Log("IgaworksUnityPluginAOS.Common.setUserId(" + userId + ")"); }
    }

    public static class LiveOps
    {
        public static void initialize() { Debug.Log("IgaworksUnityPluginAOS.LiveOps.initialize()"); }
        public static void resume() { Debug.Log("IgaworksUnityPluginAOS.LiveOps.resume()"); }
    }

    public static class Adpopcorn
    {
        /// <summary>
        /// Only logs here, unlike the Adpopcorn plug-in, which opens its offerwall.
        /// </summary>
        public static void openOfferwall() { Debug.Log("IgaworksUnityPluginAOS.Adpopcorn.openOfferwall()"); }
    }
}

namespace TouchControlsKit
{
    public static class TCKInput
    {
        static readonly Dictionary<string, float> sensitivities = new Dictionary<string, float>();

        /// <summary>
        /// The value is only stored and nothing here reads it back, unlike TouchControlsKit, which
        /// applies it to the named controller.
        /// </summary>
        public static void SetSensitivity(string controllerName, float value) { sensitivities[controllerName] = value; }
    }
}

/// <summary>
/// A pressed button is held from the next frame; a released one reports its release during the
/// next frame.
/// </summary>
public static class bTouch
{
    static readonly HashSet<string> held = new HashSet<string>();
    static readonly HashSet<string> up = new HashSet<string>();
    static readonly HashSet<string> toPress = new HashSet<string>();
    static readonly HashSet<string> toRelease = new HashSet<string>();

    static bTouch()
    {
        Engine.FrameStarted += BeginFrame;
        Engine.Resetting += () => { held.Clear(); up.Clear(); toPress.Clear(); toRelease.Clear(); };
    }

    public static void Press(string key) { toPress.Add(key); toRelease.Remove(key); }
    public static void Release(string key) { toRelease.Add(key); toPress.Remove(key); }

    static void BeginFrame()
    {
        up.Clear();
        foreach (string k in toRelease) if (held.Remove(k)) up.Add(k);
        held.UnionWith(toPress);
        toPress.Clear();
        toRelease.Clear();
    }

    public static bool GetTouch(string key) { return held.Contains(key); }
    public static bool GetTouchUp(string key) { return up.Contains(key); }
    public static bool GetTouchState(string key) { return held.Contains(key); }
    public static bool GetTouchUpState(string key) { return up.Contains(key); }
}
