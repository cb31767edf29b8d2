namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Events an ad client raises. Only a load failure carries data, as a message.
    /// </summary>
    interface IAdListener
    {
        // Called when an ad is received.
        void FireAdLoaded();

        // Called when an ad request failed.
        void FireAdFailedToLoad(string message);

        // Called when an ad opened an overlay that covers the screen.
        void FireAdOpened();

        // Called when an ad leaves the application (e.g. to go to the browser).
        void FireAdLeftApplication();

        // Called when an ad is closing.
        void FireAdClosing();

        // Called when an ad is closed.
        void FireAdClosed();
    }
}
