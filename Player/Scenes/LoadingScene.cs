using UnityEngine;
using static Build;

/// <summary>
/// A loading screen: its bar fills over Time_Next seconds, then it opens the next scene, or the
/// tutorial when it was never finished. It shows an interstitial, and hides the banner before a game.
/// </summary>
public static class LoadingScene
{
    public static void Build(string next)
    {
        GameObject ui = UIRoot();
        GameObject loading = Obj("Loading", ui);
        Add<loading_toLobby>(loading, l =>
        {
            l.Time_Next = 3;
            l.NextScene = next;
            l.TutorialScene = "Tutorial";
            l.persent_bar = Slider(loading, "Bar");
        });
        // After loading_toLobby, whose Start turns the interstitial on for this screen.
        GameObject ad = Obj("FullAD");
        Add<FullAD>(ad, f => f.InterstitalADMOB = "YOUR_ADMOB_INTERSTITIAL_ID");
        if (next == "Game") Add<Hide_Banner>(ad);
        else Add<Out_Banner>(ad);
    }
}
