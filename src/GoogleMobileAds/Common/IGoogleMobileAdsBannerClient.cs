using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform-side banner operations; a view must be created before ads are loaded, shown or
    /// hidden.
    /// </summary>
    internal interface IGoogleMobileAdsBannerClient
    {
        #region Banner client

        // Creates a banner view with the specified ad unit Id, size, and position.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Loads an ad.
        void LoadAd(AdRequest request);

        // Shows the banner view on the screen.
        void ShowBannerView();

        // Hides the banner view from the screen.
        void HideBannerView();

        // Destroys the banner view.
        void DestroyBannerView();
        #endregion
    }
}
