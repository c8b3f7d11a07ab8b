// Stand-in for the Google Mobile Ads SDK: nothing is fetched; ads load at once (the banner a moment
// later, on another thread, unless destroyed by then) and showing one only writes to the console.
using System;
using System.Threading.Tasks;

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Bottom
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            /// <summary>
            /// The device id is ignored here; in the Google SDK it marks that device to receive
            /// test ads.
            /// </summary>
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public bool IsShown { get; private set; }
        public bool IsDestroyed { get; private set; }

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
            // As over the network, the ad arrives after LoadAd has returned.
            Task.Delay(50).ContinueWith(task =>
            {
                var handler = OnAdLoaded;
                if( handler != null && !IsDestroyed )
                    handler(this, EventArgs.Empty);
            });
        }

        public void Show()
        {
            IsShown = true;
            Console.WriteLine("Banner shown");
        }

        public void Hide()
        {
            IsShown = false;
            Console.WriteLine("Banner hidden");
        }

        public void Destroy()
        {
            IsDestroyed = true;
            Console.WriteLine("Banner destroyed");
        }
    }

    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdClosed;
        private bool _loaded = false;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            _loaded = true;
        }

        public bool IsLoaded()
        {
            return _loaded;
        }

        public void Show()
        {
            _loaded = false;
            Console.WriteLine("Interstitial shown");
            Console.WriteLine("Interstitial closed");
            // OnAdClosed is raised synchronously inside Show, before it returns, whereas the SDK
            // raises it later, when the user closes the ad.
            if( OnAdClosed != null )
                OnAdClosed(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            _loaded = false;
            Console.WriteLine("Interstitial destroyed");
        }
    }
}
