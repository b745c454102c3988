// Stand-in of the Google Mobile Ads SDK: a banner's size.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }
}
