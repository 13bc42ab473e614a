using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform access to one custom template native ad: text and image assets are looked up by
    /// key, and clicks and impressions are reported back.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        // Returns the template Id of this ad.
        string GetTemplateId();

        // Returns the image byte[] with for the given key.
        byte[] GetImageByteArray(string key);

        // Returns a list of the available asset names.
        List<string> GetAvailableAssetNames();

        // Gets the string value for the specified string key.
        // Returns null if no value for the specified key is found.
        string GetText(string key);

        // Indicates that some part of the ad was clicked resulting in
        // either navigation to an intent or presenting an overlay.
        void PerformClick(string assetName);

        // Indicates that the ad has rendered on screen.
        void RecordImpression();
    }
}
