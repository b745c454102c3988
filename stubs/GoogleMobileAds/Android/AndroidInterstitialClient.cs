// Stand-in of the Google Mobile Ads SDK's Android interstitial client: loads at once; shown, it
// is opened and then closed.
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Android
{
    internal class AndroidInterstitialClient : IGoogleMobileAdsInterstitialClient
    {
        private readonly IAdListener listener;
        private bool loaded;

        public AndroidInterstitialClient(IAdListener listener)
        {
            this.listener = listener;
        }

        public void CreateInterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Debug.Log("Google ads: interstitial loaded");
            listener.FireAdLoaded();
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void ShowInterstitial()
        {
            loaded = false;
            Debug.Log("Google ads: interstitial shown, then closed");
            // The ad opens and closes at once; in the real SDK it stays on screen until the user
            // closes it.
            listener.FireAdOpened();
            listener.FireAdClosed();
        }

        public void DestroyInterstitial()
        {
            loaded = false;
        }
    }
}
