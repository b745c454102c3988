/*
 * The constructor creates an Android banner view at the given edge and sends the only load
 * request, so a failed load is just logged and never retried here. Each show call checks
 * InitializeAddHandler.mIsApplicationFullVersion before passing to the client. Hiding always
 * passes through.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using GoogleMobileAds.Android;

/// <summary>
/// A Google banner at one screen edge, loaded once; it never shows in the full version.
/// </summary>
public class GoogleBannerAdd : IAdListener
{
    const string AD_UNIT_ID = "banner-ad-unit";

    private IGoogleMobileAdsBannerClient mClient;

    public GoogleBannerAdd(AdPosition position)
    {
        mClient = new AndroidBannerClient(this);
        mClient.CreateBannerView(AD_UNIT_ID, AdSize.Banner, position);
        mClient.LoadAd(new AdRequest.Builder().Build());
    }

    public void ShowGoogleBannerAdd()
    {
        if (!InitializeAddHandler.mIsApplicationFullVersion)
        {
            mClient.ShowBannerView();
        }
    }

    public void HideGoogleBanner()
    {
        mClient.HideBannerView();
    }

    /// <summary>
    /// Showing never checks for a loaded ad, so the loaded callback has nothing to record.
    /// </summary>
    public void FireAdLoaded() { }
    public void FireAdFailedToLoad(string message)
    {
        Debug.Log("Banner failed to load: " + message);
    }
    public void FireAdOpened() { }
    public void FireAdClosing() { }
    public void FireAdClosed() { }
    public void FireAdLeftApplication() { }
}
