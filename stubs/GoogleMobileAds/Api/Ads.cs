// Stand-in for the ad plug-in's BannerView and InterstitialAd. Each raises its events as the
// project's IAdListener and works through the stand-in ad network client (StandInAdClient).
using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public class AdEvents : IAdListener
    {
        public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

        public void FireAdLoaded() { AdLoaded?.Invoke(this, EventArgs.Empty); }
        public void FireAdFailedToLoad(string message) { AdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = message }); }
        public void FireAdOpened() { AdOpened?.Invoke(this, EventArgs.Empty); }
        public void FireAdLeftApplication() { AdLeftApplication?.Invoke(this, EventArgs.Empty); }
        public void FireAdClosing() { AdClosing?.Invoke(this, EventArgs.Empty); }
        public void FireAdClosed() { AdClosed?.Invoke(this, EventArgs.Empty); }
    }

    public class BannerView : AdEvents
    {
        readonly IGoogleMobileAdsBannerClient client;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            // Always StandInAdClient here, which loads at once and prints rather than reaching an
            // ad network; the plugin picks the client for the platform.
            client = new StandInAdClient(this);
            client.CreateBannerView(adUnitId, adSize, position);
        }

        public void LoadAd(AdRequest request) { client.LoadAd(request); }
        public void Hide() { client.HideBannerView(); }
    }

    public class InterstitialAd : AdEvents
    {
        readonly IGoogleMobileAdsInterstitialClient client;

        public InterstitialAd(string adUnitId)
        {
            client = new StandInAdClient(this);
            client.CreateInterstitialAd(adUnitId);
        }

        public void LoadAd(AdRequest request) { client.LoadAd(request); }
        public bool IsLoaded() { return client.IsLoaded(); }
        public void Show() { client.ShowInterstitial(); }
        public void Destroy() { client.DestroyInterstitial(); }
    }
}
