// Stand-in of the Google Mobile Ads SDK's Android banner client: loads at once and prints what it shows.
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Android
{
    internal class AndroidBannerClient : IGoogleMobileAdsBannerClient
    {
        private readonly IAdListener listener;
        private AdPosition position;
        private bool shown;

        public AndroidBannerClient(IAdListener listener)
        {
            this.listener = listener;
        }

        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            // Reports the ad as loaded at once and never fails; the real SDK loads over the
            // network and calls back later.
            listener.FireAdLoaded();
        }

        public void ShowBannerView()
        {
            if (!shown)
            {
                Debug.Log("Google ads: banner " + position + " shown");
            }
            shown = true;
        }

        public void HideBannerView()
        {
            if (shown)
            {
                Debug.Log("Google ads: banner " + position + " hidden");
            }
            shown = false;
        }

        public void DestroyBannerView()
        {
            shown = false;
        }
    }
}
