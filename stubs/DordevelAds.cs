// Stand-in for the Dordevel house-ad network: no ad is fetched, so isAdReady stays false until set.
using System;

namespace Dordevel
{
    public static class DordevelAds
    {
        public static bool isAdReady = false;

        public static void ShowAd()
        {
            isAdReady = false;
            Console.WriteLine("House ad shown");
        }
    }
}
