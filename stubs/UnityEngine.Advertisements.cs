// Stand-in for Unity Ads: no video plays; Show ends it at once with NextResult as its outcome.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        // The outcome of each video; only a test changes it.
        public static ShowResult NextResult = ShowResult.Finished;
        private static bool _initialized = false;

        public static bool isSupported
        {
            get { return true; }
        }

        public static void Initialize(string gameId, bool testMode)
        {
            _initialized = true;
            Console.WriteLine("Unity Ads initialized");
        }

        public static bool IsReady()
        {
            return _initialized;
        }

        public static void Show(ShowOptions options)
        {
            Console.WriteLine("Video " + NextResult);
            if( options.resultCallback != null )
                options.resultCallback(NextResult);
        }
    }
}
