using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform-side interstitial operations; check IsLoaded before ShowInterstitial since an ad
    /// may not be ready.
    /// </summary>
    internal interface IGoogleMobileAdsInterstitialClient
    {
        #region Interstitial client

        // Creates an interstitial ad.
        void CreateInterstitialAd(string adUnitId);

        // Loads an interstitial ad.
        void LoadAd(AdRequest request);

        // Should return true if an ad is available to show.
        bool IsLoaded();

        // Presents the interstitial ad on the screen.
        void ShowInterstitial();

        // Destroys the interstitial ad.
        void DestroyInterstitial();
        #endregion
    }
}
