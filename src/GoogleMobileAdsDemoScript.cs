/*
 * Keeps a single persistent AdMob controller that other scenes find by the object name Add. Awake
 * destroys any later copy and marks the survivor DontDestroyOnLoad, and Start preloads the two
 * interstitials. Banners are created and loaded only when showB or showBT is called, and
 * interstitials are shown only if they have already loaded. Whenever either interstitial closes or
 * leaves the app, both are destroyed and requested again, so a fresh ad is ready for the next show
 * call.
 */
using System;
using UnityEngine;
using System.Collections;
using GoogleMobileAds;


using GoogleMobileAds.Api;
public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    #region for admob
    /// <summary>
    /// Holds the first instance to wake; Awake compares against it to discard duplicates.
    /// </summary>
    private static GoogleMobileAdsDemoScript instance = null;
    private BannerView bannerView;



    /// <summary>
    /// Created by RequestBannertop; null until showBT is called.
    /// </summary>
    private BannerView bannerViewTop;


    /// <summary>
    /// Both interstitials are preloaded in Start and rebuilt together by the closing, closed and
    /// left-application handlers.
    /// </summary>
    private InterstitialAd interstitial;
    private InterstitialAd interstitialVideo;
    #endregion


    #region Monofunctions 
    private void Start()
    {
        RequestInterstitial();
        RequestInterstitialVideo();
    }
    void Awake()
    {
        // A copy arriving with a scene load is removed, so the original keeps its loaded ads and
        // event subscriptions.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            instance = this;
        }

        DontDestroyOnLoad(gameObject);
    }

    #endregion


    #region publicFunctions 

    /// <summary>
    /// Returns null before any instance has run Awake.
    /// </summary>
    public static GoogleMobileAdsDemoScript Instance
    {
        get
        {
            return instance;
        }
    }



    /// <summary>
    /// Opens a fixed store listing through Application.OpenURL, which hands it to the system.
    /// </summary>
    public void RateUsLink()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.glulengames.snowhillbusdrivingsimulator");
    }

    public void MoreGamesLink()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=dordelia+games");
    }
    #endregion

    /// <summary>
    /// Each call builds and loads a new bottom banner and stores it in bannerView.
    /// </summary>
    public void showB()
    {
        RequestBanner();
    }
    /// <summary>
    /// Each call builds and loads a new top banner and stores it in bannerViewTop.
    /// </summary>
    public void showBT()
    {
        RequestBannertop();
    }
    /// <summary>
    /// Does nothing before RequestBannertop has run, since bannerViewTop is null until then.
    /// </summary>
    public void HideBT()
    {
        if (bannerViewTop != null)
        {
            bannerViewTop.Hide();
        }
    }
    /// <summary>
    /// Does nothing before RequestBanner has run, since bannerView is null until then.
    /// </summary>
    public void HideBannerAds()
    {
        if (bannerView != null)
        {
            bannerView.Hide();
        }
    }
    public void showI()
    {
        ShowInterstitial();
    }
    /// <summary>
    /// GameOver calls this once its star and score display has finished.
    /// </summary>
    public void showIV()
    {
        ShowInterstitialVideo();
    }
    //IEnumerator for interstitial  

    IEnumerator DisplatIntersial()
    {

        yield return new WaitForSeconds(2f);
    }
    IEnumerator DisplatIntersialVideo()
    {

        yield return new WaitForSeconds(2f);
    }

    #region for admob

    private void RequestInterstitialVideo()
    {
        // Uses the same ad unit string as RequestInterstitial, so both fields load the same unit.
        string adUnitId = "ca-app-pub-0000000000000000/INTERSTITIAL_AD_UNIT_ID";
        interstitialVideo = new InterstitialAd(adUnitId);
        // Shares its handlers with interstitial, so an event from either ad runs the same code.
        interstitialVideo.AdLoaded += HandleInterstitialLoaded;
        interstitialVideo.AdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitialVideo.AdOpened += HandleInterstitialOpened;
        interstitialVideo.AdClosing += HandleInterstitialClosing;
        interstitialVideo.AdClosed += HandleInterstitialClosed;
        interstitialVideo.AdLeftApplication += HandleInterstitialLeftApplication;

        interstitialVideo.LoadAd(createAdRequest());
    }

    private void RequestBanner()
    {
        string adUnitId = "ca-app-pub-0000000000000000/BANNER_AD_UNIT_ID";
        // SmartBanner fits the screen width, and AdPosition.Bottom anchors it to the bottom edge.
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
        bannerView.AdLoaded += HandleAdLoaded;
        bannerView.AdFailedToLoad += HandleAdFailedToLoad;
        bannerView.AdOpened += HandleAdOpened;
        bannerView.AdClosing += HandleAdClosing;
        bannerView.AdClosed += HandleAdClosed;
        bannerView.AdLeftApplication += HandleAdLeftApplication;
        bannerView.LoadAd(createAdRequest());
    }

    private void RequestBannertop()
    {
        string adUnitId = "ca-app-pub-0000000000000000/TOP_BANNER_AD_UNIT_ID";
        bannerViewTop = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);
        bannerViewTop.AdLoaded += HandleAdLoaded;
        bannerViewTop.AdFailedToLoad += HandleAdFailedToLoad;
        bannerViewTop.AdOpened += HandleAdOpened;
        bannerViewTop.AdClosing += HandleAdClosing;
        bannerViewTop.AdClosed += HandleAdClosed;
        bannerViewTop.AdLeftApplication += HandleAdLeftApplication;
        bannerViewTop.LoadAd(createAdRequest());
    }
    private void RequestInterstitial()
    {
        string adUnitId = "ca-app-pub-0000000000000000/INTERSTITIAL_AD_UNIT_ID";
        interstitial = new InterstitialAd(adUnitId);
        interstitial.AdLoaded += HandleInterstitialLoaded;
        interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitial.AdOpened += HandleInterstitialOpened;
        interstitial.AdClosing += HandleInterstitialClosing;
        interstitial.AdClosed += HandleInterstitialClosed;
        interstitial.AdLeftApplication += HandleInterstitialLeftApplication;

        interstitial.LoadAd(createAdRequest());
    }
    private AdRequest createAdRequest()
    {
        // Every request uses the same builder settings: the simulator and one listed device get
        // test ads, plus a keyword, demographic targeting, a child-directed flag of false and a
        // background color extra.
        return new AdRequest.Builder()
                    .AddTestDevice(AdRequest.TestDeviceSimulator)
                    .AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
                    .AddKeyword("game")
                    .SetGender(Gender.Male)
                    .SetBirthday(new DateTime(1985, 1, 1))
                    .TagForChildDirectedTreatment(false)
                .AddExtra("color_bg", "9B30FF")
                    .Build();
    }
    private void ShowInterstitial()
    {
        // If the ad has not finished loading, nothing is shown or queued; the call only logs.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            print("Interstitial is not ready yet.");
        }
    }

    private void ShowInterstitialVideo()
    {
        if (interstitialVideo.IsLoaded())
        {
            interstitialVideo.Show();
        }
        else
        {
            print("Interstitial is not ready yet.");
        }
    }
    #region Banner callback handlers
    public void HandleAdLoaded(object sender, EventArgs args)
    {
        print("HandleAdLoaded event received.");
    }
    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // Banner load failures are only logged here; nothing requests the banner again.
        print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }
    public void HandleAdOpened(object sender, EventArgs args)
    {
        print("HandleAdOpened event received");
    }
    void HandleAdClosing(object sender, EventArgs args)
    {
        print("HandleAdClosing event received");
    }
    public void HandleAdClosed(object sender, EventArgs args)
    {
        print("HandleAdClosed event received");
    }
    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        print("HandleAdLeftApplication event received");
    }
    #endregion

    #region Interstitial callback handlers
    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        print("HandleInterstitialLoaded event received.");
    }
    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }
    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        print("HandleInterstitialOpened event received");
    }
    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        print("HandleInterstitialClosing event received");
        // Destroy releases the ad objects, so new ones are requested in their place; both are
        // rebuilt even when only one was showing.
        interstitial.Destroy();
        interstitialVideo.Destroy();
        RequestInterstitial();
        RequestInterstitialVideo();
    }
    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        print("HandleInterstitialClosed event received");
        interstitial.Destroy();
        interstitialVideo.Destroy();
        RequestInterstitial();
        RequestInterstitialVideo();
    }
    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        print("HandleInterstitialLeftApplication event received");
        // Leaving the app is treated like a close, so the same rebuild of both interstitials runs.
        interstitial.Destroy();
        interstitialVideo.Destroy();
        RequestInterstitial();
        RequestInterstitialVideo();
    }
    #endregion
    #endregion
}
