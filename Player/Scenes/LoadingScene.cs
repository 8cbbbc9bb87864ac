using UnityEngine;
using static Build;

/// <summary>
/// A loading screen: its bar fills over Time_Next seconds, then it opens the next scene, or the
/// tutorial when it was never finished.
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
    }
}
