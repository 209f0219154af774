#if UNITY_ANDROID || UNITY_IOS

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>IAdLoaderClient will retrieve individual Native ads via calls to Admob.</summary>
    public interface IAdLoaderClient
    {
        event System.EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event System.EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        void LoadAd(AdRequest request);
    }
}
#endif
