// Stand-in for the Google Mobile Ads plug-in: the event and request types its interfaces name,
// and GoogleMobileAdsDemoScript, the ad stand-in that keeps what an ad service would show.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest { }
    public class AdFailedToLoadEventArgs { public string Message; }
    public class CustomNativeEventArgs { }
}

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public static GoogleMobileAdsDemoScript instance;
    // Set by the host or a test as a rewarded video closing would.
    public bool checkclosevideo;
    public bool bannerShown, interstitialReady, allDestroyed;
    public int interstitialsShown;

    void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        // No banner once no-ads has been bought ("buyiapok" saved by Purchaser).
        bannerShown = PlayerPrefs.GetInt("buyiapok") != 1;
    }

    public void RequestInterstitial() => interstitialReady = !allDestroyed;

    public void ShowInterstitial()
    {
        if (!interstitialReady || allDestroyed) return;
        interstitialReady = false;
        interstitialsShown++;
        Debug.Log("Ad stand-in: interstitial shown");
    }

    public void DestroyBanner() => bannerShown = false;

    public void DestroyAll()
    {
        allDestroyed = true;
        bannerShown = interstitialReady = false;
    }
}
