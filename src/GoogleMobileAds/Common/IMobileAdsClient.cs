using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Volume is a fraction, from 0 for silent to 1 for full.
    /// </summary>
    public interface IMobileAdsClient
    {
        // Initializes the Google Mobile Ads SDK.
        void Initialize(string appId);

        // Sets the application's volume
        void SetApplicationVolume(float volume);

        // Mute or unmute the application
        void SetApplicationMuted(bool muted);
    }
}
