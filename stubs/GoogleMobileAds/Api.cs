// Stand-in for the Google Mobile Ads service: only what src/GoogleMobileAds and AdManager call.
// No network: an ad loads at once, and showing or hiding one prints a line that says so.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    public static class MobileAds
    {
        /// <summary>
        /// This does nothing here, while the real SDK sets itself up with the app id.
        /// </summary>
        public static void Initialize(string appId)
        {
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class BannerView
    {
        public readonly string adUnitId;
        public readonly AdSize adSize;
        public readonly AdPosition position;
        /// <summary>
        /// The host reads this flag; the real BannerView has no such field.
        /// </summary>
        public bool isShowing;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.adSize = adSize;
            this.position = position;
        }

        // a loaded banner shows
        public void LoadAd(AdRequest request)
        {
            Show();
        }

        public void Show()
        {
            isShowing = true;
            Console.WriteLine("banner ad shows at the " + position);
        }

        public void Hide()
        {
            isShowing = false;
            Console.WriteLine("banner ad hidden");
        }
    }

    public class InterstitialAd
    {
        public readonly string adUnitId;
        private bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            loaded = false;
            Console.WriteLine("interstitial ad shows");
        }
    }
}
