/*
 * Tests AdData by simulating fresh game launches. Launch resets AdData's statics through
 * reflection and the in-memory PlayerPrefs, then calls Init. Each test then drives AdReInit,
 * ShowAd or ShowVideoAd and reads the effects from the stubbed banner, the interstitial, the
 * house-ad flag and the preset Unity Ads result. PurchasesTests reuses Launch too.
 */
using System.Collections;
using System.Reflection;
using System.Threading;
using Dordevel;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// AdData keeps its state in statics, as one launch of the game does: no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AdDataTests
{
    // A new launch: AdData's statics cleared, AdOff stored (no key for null), Init run, and the
    // banner's load waited for while ads are on.
    internal static void Launch(int? adOff)
    {
        // NonPublic | Static reaches private static fields: AdData's _loaded flag and PlayerPrefs'
        // backing dictionary.
        const BindingFlags Static = BindingFlags.NonPublic | BindingFlags.Static;
        // Without this reset, the first test shows that a second Init keeps the earlier state, so
        // each launch would inherit the previous test's ads.
        typeof(AdData).GetField("_loaded", Static).SetValue(null, false);
        AdData.BannerView = null;
        AdData.InterstitialAd = null;
        ((IDictionary)typeof(PlayerPrefs).GetField("_values", Static).GetValue(null)).Clear();
        if( adOff.HasValue )
            PlayerPrefs.SetInt("AdOff", adOff.Value);
        DordevelAds.isAdReady = false;
        // Tests change NextResult, and the value would otherwise carry over into later tests.
        Advertisement.NextResult = ShowResult.Finished;
        AdData.Init();
        // With AdOff set to 1 no banner exists, so BannerView.IsShown would throw a
        // NullReferenceException. The stub loads its ad after about 50 ms, well within the 5000 ms
        // limit.
        if( AdData.IsEnabled )
            SpinWait.SpinUntil(() => AdData.BannerView.IsShown, 5000);
    }

    [Fact]
    public void InitStartsAdsOnceWithNoStoredSetting()
    {
        // With no AdOff key stored, the asserts show that ads come out enabled.
        Launch(null);
        var banner = AdData.BannerView;
        Assert.True(AdData.IsEnabled);
        Assert.True(banner.IsShown);
        Assert.True(AdData.InterstitialAd.IsLoaded());
        Assert.True(Amplitude.Instance.logging);
        Assert.True(Advertisement.IsReady());

        // AdOff is stored as 1 after Init has run. A second Init changes nothing: ads stay on and
        // the same banner object is kept.
        PlayerPrefs.SetInt("AdOff", 1);
        AdData.Init();
        Assert.True(AdData.IsEnabled);
        Assert.Same(banner, AdData.BannerView);
    }

    [Fact]
    public void AdReInitStoresSettingAndDropsOrMakesAds()
    {
        Launch(0);
        var banner = AdData.BannerView;
        var interstitial = AdData.InterstitialAd;
        // Switching off stores AdOff as 1, hides and destroys the banner, unloads the
        // interstitial, and nulls both references.
        AdData.AdReInit(false);
        Assert.Equal(1, PlayerPrefs.GetInt("AdOff", 0));
        Assert.False(banner.IsShown);
        Assert.True(banner.IsDestroyed);
        Assert.False(interstitial.IsLoaded());
        Assert.Null(AdData.BannerView);
        Assert.Null(AdData.InterstitialAd);

        // Switching back on stores 0 and creates new ads. The interstitial is loaded at once, but
        // the banner shows only after its delayed load, hence the SpinUntil.
        AdData.AdReInit(true);
        Assert.Equal(0, PlayerPrefs.GetInt("AdOff", 1));
        Assert.True(AdData.InterstitialAd.IsLoaded());
        Assert.True(SpinWait.SpinUntil(() => AdData.BannerView.IsShown, 5000));

        // Switched off before its ad has loaded, a banner is destroyed and never shown.
        AdData.AdReInit(false);
        AdData.AdReInit(true);
        banner = AdData.BannerView;
        AdData.AdReInit(false);
        // The banner was destroyed before its 50 ms delayed load. The 200 ms sleep outlasts that
        // delay, so the load callback sees IsDestroyed and never raises OnAdLoaded.
        Thread.Sleep(200);
        Assert.True(banner.IsDestroyed);
        Assert.False(banner.IsShown);
    }

    [Fact]
    public void StoredAdOffStartsNextLaunchWithAdsOff()
    {
        // With AdOff stored as 1, Init leaves ads disabled and creates neither ad object.
        Launch(1);
        Assert.False(AdData.IsEnabled);
        Assert.Null(AdData.BannerView);
        Assert.Null(AdData.InterstitialAd);
    }

    [Fact]
    public void ShowAdShowsInterstitialAndReloadsIt()
    {
        Launch(0);
        int closed = 0;
        // The stub raises OnAdClosed inside Show, so this counter records whether the interstitial
        // was shown.
        AdData.InterstitialAd.OnAdClosed += (sender, args) => closed++;
        AdData.ShowAd();
        Assert.Equal(1, closed);
        // The stub's Show clears the loaded flag, so true here means a new ad was requested after
        // the show.
        Assert.True(AdData.InterstitialAd.IsLoaded());
    }

    [Fact]
    public void HouseAdComesFirstAndNothingShowsWhileAdsAreOff()
    {
        Launch(0);
        int closed = 0;
        AdData.InterstitialAd.OnAdClosed += (sender, args) => closed++;
        // The house ad comes first: the stub's ShowAd clears isAdReady, and the interstitial stays
        // unshown, so closed remains 0.
        DordevelAds.isAdReady = true;
        AdData.ShowAd();
        Assert.False(DordevelAds.isAdReady);
        Assert.Equal(0, closed);

        AdData.AdReInit(false);
        DordevelAds.isAdReady = true;
        AdData.ShowAd();
        // The flag is still set, so nothing was shown while ads are off.
        Assert.True(DordevelAds.isAdReady);
    }

    [Fact]
    public void VideoGrantsItemWhenFinishedAndAtOnceWhileAdsAreOff()
    {
        Launch(0);
        string granted = null;
        // Launch preset the result to Finished, so the item is granted through the callback.
        AdData.ShowVideoAd("coins", item => granted = item);
        Assert.Equal("coins", granted);

        AdData.AdReInit(false);
        // With Failed preset, the grant that follows cannot come from a finished video. With ads
        // off, the item is handed over at once.
        Advertisement.NextResult = ShowResult.Failed;
        AdData.ShowVideoAd("fuel", item => granted = item);
        Assert.Equal("fuel", granted);
    }

    [Fact]
    public void SkippedVideoGrantsNothing()
    {
        Launch(0);
        Advertisement.NextResult = ShowResult.Skipped;
        // The test passes only if a skipped video never invokes the callback.
        AdData.ShowVideoAd("coins", item => Assert.Fail("granted " + item));
    }
}
