// Stand-in for the ad network: a load succeeds at once; a banner shows once loaded and prints its
// show and hide; an interstitial is loaded until shown or destroyed, and showing it prints a line,
// then opens and closes it.
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    class StandInAdClient : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient
    {
        readonly IAdListener listener;
        string unit;
        AdPosition position;
        bool banner, loaded;

        public StandInAdClient(IAdListener listener) { this.listener = listener; }

        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            unit = adUnitId;
            this.position = position;
            banner = true;
        }

        public void CreateInterstitialAd(string adUnitId) { unit = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            listener.FireAdLoaded();
            if (banner) ShowBannerView();
        }

        public void ShowBannerView() { Console.WriteLine("Banner shown at " + position + ": " + unit); }
        public void HideBannerView() { Console.WriteLine("Banner hidden at " + position + ": " + unit); }
        public void DestroyBannerView() { loaded = false; }
        public bool IsLoaded() { return loaded; }

        public void ShowInterstitial()
        {
            Console.WriteLine("Interstitial shown: " + unit);
            loaded = false;
            listener.FireAdOpened();
            listener.FireAdClosing();
            listener.FireAdClosed();
        }

        public void DestroyInterstitial() { loaded = false; }
    }
}
