using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Banner operations per platform. Placement is fixed by the AdPosition given at creation.
    /// </summary>
    interface IGoogleMobileAdsBannerClient
    {
        // Creates a banner view with the specified position.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Loads an ad.
        void LoadAd(AdRequest request);

        // Shows the banner view.
        void ShowBannerView();

        // Hides the banner view.
        void HideBannerView();

        // Destroys the banner view.
        void DestroyBannerView();
    }
}
