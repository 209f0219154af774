using GoogleMobileAds.Api;
using UnityEngine;

namespace BoxGame
{
    /// <summary>
    /// Lives on the "GameController" object: a banner at the bottom and an interstitial at game over.
    /// </summary>
    public class AdManager : MonoBehaviour
    {
        public string appId = "ca-app-pub-3940256099942544~3347511713";               // Test app id
        public string bannerId = "ca-app-pub-3940256099942544/6300978111";            // Test banner unit id
        public string interstitialId = "ca-app-pub-3940256099942544/1033173712";      // Test interstitial unit id

        [HideInInspector]
        public BannerView bannerView;
        private InterstitialAd interstitial;

        // ready before the first frame, as GameController hides the banner
        void Awake()
        {
            MobileAds.Initialize(appId);

            // load the banner at the bottom
            bannerView = new BannerView(bannerId, AdSize.Banner, AdPosition.Bottom);
            bannerView.LoadAd(new AdRequest.Builder().Build());

            RequestInterstitial();
        }

        private void RequestInterstitial()
        {
            interstitial = new InterstitialAd(interstitialId);
            interstitial.LoadAd(new AdRequest.Builder().Build());
        }

        // show the interstitial once loaded, then load the next one
        public void ShowInterstialAd()
        {
            if (interstitial.IsLoaded())
                interstitial.Show();
            RequestInterstitial();
        }
    }
}
