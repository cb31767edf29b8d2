using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Interstitial operations per platform. IsLoaded lets callers check before ShowInterstitial.
    /// </summary>
    interface IGoogleMobileAdsInterstitialClient
    {
        // Creates an InterstitialAd
        void CreateInterstitialAd(string adUnitId);

        // Loads an ad.
        void LoadAd(AdRequest request);

        // Determines whether the InterstitialAd has loaded.
        bool IsLoaded();

        // Shows the InterstitialAd.
        void ShowInterstitial();

        // Destroys the InterstitialAd.
        void DestroyInterstitial();
    }
}
