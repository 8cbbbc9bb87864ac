// Stand-in for the Unity ads service (UnityEngine.Advertisements): ready once initialized; a shown
// video plays for half a second of real time (it runs while the game's time is stopped), then reports
// its result, Finished unless the Player's `video` command or a test chose another with NextResult.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        const int VideoFrames = 30;
        static ShowOptions playing;
        static int framesLeft;

        /// <summary>What the next video reports; the Player (`video`) or a test may choose Skipped or Failed.</summary>
        public static ShowResult NextResult = ShowResult.Finished;

        public static bool isInitialized { get; private set; }
        public static bool isShowing { get { return playing != null; } }

        static Advertisement() { Engine.FrameStarted += Tick; }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
            Debug.Log("Advertisement.Initialize(" + gameId + ", " + testMode + ")");
        }

        public static bool IsReady() { return isInitialized && playing == null; }
        public static bool IsReady(string placementId) { return IsReady(); }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            if (!IsReady()) return;
            Debug.Log("Advertisement.Show(" + (placementId ?? "default") + ")");
            playing = showOptions ?? new ShowOptions();
            framesLeft = VideoFrames;
        }

        static void Tick()
        {
            if (playing == null || --framesLeft > 0) return;
            ShowOptions done = playing;
            ShowResult result = NextResult;
            playing = null;
            NextResult = ShowResult.Finished;
            Debug.Log("Advertisement video " + result);
            if (done.resultCallback != null)
            {
                try { done.resultCallback(result); }
                catch (Exception e) { Engine.LogException(e); }
            }
        }

        internal static void Reset()
        {
            isInitialized = false;
            playing = null;
            NextResult = ShowResult.Finished;
        }
    }
}
