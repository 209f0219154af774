#if UNITY_ANDROID || UNITY_IOS
namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /// <summary> Interface to core ads methods used to initialzie ads.</summary>
    public interface IMobileAdsClient
    {
        /// <summary>Initializes the Google Mobile Ad using the passed in Application ID.</summary>
        void Initialize(string appId);

        /// <summary>Sets the application's volume level.</summary>
        void SetApplicationVolume(float volume);

        /// <summary>Mutes or unmutes the application's sound.</summary>
        void SetApplicationMuted(bool muted);

        /// <summary>Sets whether the app pauses in the background on iOS.</summary>
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
#endif
