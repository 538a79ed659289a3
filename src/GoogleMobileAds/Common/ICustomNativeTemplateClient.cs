using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>
    ///     Interface for activities related to the custom native ads.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        string GetTemplateId();

        /// <summary>
        /// Assets are looked up by key; GetAvailableAssetNames lists the keys for this and GetText.
        /// </summary>
        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        string GetText(string key);

        /// <summary>
        ///     Performs a click at the native ad.
        /// </summary>
        /// <param name="assetName">Asset name that was clicked by the user.</param>
        void PerformClick(string assetName);

        /// <summary>
        ///     Records the impression of the ad with the native ad network.
        /// </summary>
        void RecordImpression();
    }
}
