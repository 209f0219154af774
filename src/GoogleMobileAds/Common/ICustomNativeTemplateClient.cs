#if UNITY_ANDROID || UNITY_IOS
using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>ICustomNativeTemplateClient is retrieves a CustomNativeTemplateAd via calls to Admob.</summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>This fetches the CustomNativeTemplateID for the selected CustomNativeTmpelateAd.</summary>
        string GetTemplateId();

        /// <summary>Fetches the selected byte array within the CustomNativeTemplateAd for the game.</summary>
        byte[] GetImageByteArray(string key);

        /// <summary>Fetches the available asset names, if any, for the CustomNativeTemplateAd.</summary>
        List<string> GetAvailableAssetNames();

        /// <summary>Obtains the available general text for the selected CustomNativeTemplateAd.</summary>
        string GetText(string key);

        /// <summary>Performs a click with the selected CustomNativeTemplateAd.</summary>
        void PerformClick(string assetName);

        /// <summary>Records impressions for the selected CustomNativeTemplateAd.</summary>
        void RecordImpression();
    }
}
#endif
