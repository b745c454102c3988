using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using GoogleMobileAds.Android;

/// <summary>
/// The Google full-screen ad. mCallBack hears when a shown ad closes; the ad stays marked loaded
/// until the next RequestGoogleAdd, so the listener can ask for the next one.
/// </summary>
public class GoogleInterstitialAdd : IAdListener
{
    const string AD_UNIT_ID = "interstitial-ad-unit";

    public bool _isGoogleInterstitialLoaded;
    public GoogleCallBack mCallBack;

    private IGoogleMobileAdsInterstitialClient mClient;

    public GoogleInterstitialAdd()
    {
        mClient = new AndroidInterstitialClient(this);
        mClient.CreateInterstitialAd(AD_UNIT_ID);
    }

    public void RequestGoogleAdd()
    {
        _isGoogleInterstitialLoaded = false;
        mClient.LoadAd(new AdRequest.Builder().Build());
    }

    public void ShowInterstitialAd()
    {
        if (mClient.IsLoaded())
        {
            mClient.ShowInterstitial();
        }
    }

    public void FireAdLoaded()
    {
        _isGoogleInterstitialLoaded = true;
    }
    public void FireAdFailedToLoad(string message)
    {
        Debug.Log("Interstitial failed to load: " + message);
    }
    public void FireAdOpened() { }
    public void FireAdClosing() { }
    public void FireAdClosed()
    {
        if (mCallBack != null)
        {
            mCallBack.closedCallBack();
        }
    }
    public void FireAdLeftApplication() { }
}
