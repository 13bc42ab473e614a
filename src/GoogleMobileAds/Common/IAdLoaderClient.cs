using System;

using UnityEngine;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    public interface IAdLoaderClient
    {
#region NativeAd callback handlers

        // Raised when an ad fails to load into the NativeAd.
        event EventHandler<AdFailedToLoadEventArgs> 
            OnAdFailedToLoad;

        // Raised when an ad is received for a custom template format.
        event EventHandler<CustomNativeEventArgs> 
            OnCustomNativeTemplateAdLoaded;

#endregion
        /// <summary>
        /// The result is reported through the events above, not through a return value.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}
