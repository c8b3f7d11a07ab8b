/*
 * Keeps all ad state in static fields. Init runs once: it reads the saved "AdOff" preference into
 * IsEnabled, creates the AdMob banner and interstitial when ads are enabled, and initialises
 * Amplitude and Unity Ads. AdReInit saves a new enabled flag and then creates or destroys the
 * banner and interstitial to match it. ShowAd and ShowVideoAd check IsEnabled each time they are
 * called.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;

public static class AdData
{
    public static InterstitialAd InterstitialAd = null;
    private static int InterstitialsSinceHouseAd = 0;
    public static BannerView BannerView = null;
    /// <summary>
    /// Makes Init run its setup at most once; AdReInit calls Init first if it has not run yet.
    /// </summary>
    private static bool _loaded = false;
    public static bool IsEnabled;

    public static void Init()
    {
        if( _loaded )
            return;
        // A missing key counts as 0, so ads are on by default; any stored value other than 0 turns
        // them off.
        IsEnabled =  PlayerPrefs.GetInt("AdOff", 0) == 0;
        AdInit();
        _loaded = true;
    }

    private static void AdInit()
    {
        BannerInterstInit();

        Amplitude amplitude = Amplitude.Instance;
        amplitude.logging = true;
        amplitude.init("AMPLITUDE_API_KEY");

        if( Advertisement.isSupported )
            Advertisement.Initialize("UNITY_ADS_GAME_ID", false);
    }

    public static void AdReInit(bool adEnable = true)
    {
        if( !_loaded )
            Init();

        // This must be set before BannerInterstInit runs, because that method reads IsEnabled to
        // decide whether to create or destroy the ads.
        IsEnabled = adEnable;

        PlayerPrefs.SetInt("AdOff", adEnable ? 0 : 1);

        BannerInterstInit();
    }

    private static void BannerInterstInit()
    {
        if( IsEnabled )
        {
            if( BannerView == null )
            {
                BannerView = new BannerView("ADMOB_BANNER_UNIT_ID", AdSize.SmartBanner, AdPosition.Bottom);
                var adRequest = new AdRequest.Builder().Build();
                BannerView.LoadAd(adRequest);

                // The banner stays hidden until its ad has loaded; the handler shows its own banner.
                var bannerView = BannerView;
                BannerView.OnAdLoaded += (sender, args) =>
                {
                    bannerView.Show();
                };
            }


            // The null checks make repeated calls keep the existing objects instead of creating
            // and loading duplicates.
            if( InterstitialAd == null )
            {
                InterstitialAd = new InterstitialAd("ADMOB_INTERSTITIAL_UNIT_ID");
                var requestFS =
                    new AdRequest.Builder().AddTestDevice("TEST_DEVICE_ID").Build();

                InterstitialAd.LoadAd(requestFS);

                // Each close loads a new ad with the same request, so the next ShowAd call can
                // find one ready.
                InterstitialAd.OnAdClosed += (sender, args) =>
                {
                    InterstitialAd.LoadAd(requestFS);
                };
            }
        }
        else
        {
            if( BannerView != null )
            {
                BannerView.Hide();
                BannerView.Destroy();
                // Setting the field to null lets a later call with ads enabled create a new
                // banner.
                BannerView = null;
            }

            if( InterstitialAd != null )
            {
                InterstitialAd.Destroy();
                InterstitialAd = null;
            }
        }
    }

    public static void ShowAd()
    {
        if( !IsEnabled )
            return;

        // The house ad takes priority over the interstitial; InterstitialsSinceHouseAd counts
        // interstitials shown since it last played.
        if( Dordevel.DordevelAds.isAdReady )
        {
            Dordevel.DordevelAds.ShowAd();
            InterstitialsSinceHouseAd = 0;
        }
        
        else if( InterstitialAd.IsLoaded() )
        {
            InterstitialAd.Show();
            InterstitialsSinceHouseAd ++;
        }
        
    }

    /// <summary>
    /// The callback gets item only when the video ends as Finished. Skipped or failed videos, or no
    /// ready video while ads are on, never call it. When ads are off, it is called at once.
    /// </summary>
    public static void ShowVideoAd(string item, Action<string> callback)
    {
        if( IsEnabled )
        {
            if( Advertisement.IsReady() )
            {
                Advertisement.Show(new ShowOptions()
                                   {
                                       resultCallback = (result) =>
                                                        {
                                                            if( result ==
                                                                ShowResult.Finished
                                                                && callback != null
                                                              )
                                                                callback(item);
                                                        }
                                   });
            }
        }
        else
        {
            if( callback != null )
                callback(item);
        }
    }
}
