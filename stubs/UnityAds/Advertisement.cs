// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service: it plays no ad. An ad is
// always ready and reports Finished, unless a test's own call sets ready or result.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool ready = true;
        public static ShowResult result = ShowResult.Finished;
        public static bool isSupported { get { return true; } }
        public static bool isInitialized { get; private set; }
        public static void Initialize(string gameId, bool testMode) { isInitialized = true; }
        public static bool IsReady() { return ready; }

        public static void Show(string placement, ShowOptions options)
        {
            Engine.Print("ad " + result);
            options?.resultCallback?.Invoke(result);
        }
    }
}
