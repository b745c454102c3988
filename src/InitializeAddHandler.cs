using UnityEngine;
using System.Collections.Generic;
using GoogleMobileAds.Api;

/// <summary>
/// Ad settings and device fields shared by every scene, the last click and image URLs of the
/// in-house ad, and the Google ad objects.
/// </summary>
public static class InitializeAddHandler
{
    public enum AddPosition
    {
        Start
    }

    public static string mPackageName = ElnonorUtilityAndroid.GetPackageName();
    public static string mBlockPageName = mPackageName;
    public static string metadata = string.Empty;
    public static int addFetchingCount;
    public static string mDeviceId = SystemInfo.deviceUniqueIdentifier;
    public static string IMEI = mDeviceId;
    public static string _DeviceModel = SystemInfo.deviceModel;
    public static string _OperatingSystem = SystemInfo.operatingSystem;
    public static int mScreenWidth = Screen.width;
    public static int mScreenHeight = Screen.height;
    public static int mBlockStatus;
    public static AddPosition mAddPosition;
    public static int mAPiVersion = 1;
    public static int mActiveClient;
    public static float mAdsChangeDuration = 30f;

    // Newest first, at most two each.
    public static List<string> _WrapperAddTargetUrl = new List<string>();
    public static List<string> _WrapperAddImageUrl = new List<string>();

    // Only Menu.Awake sets it, from PlayerPrefs "AdsId".
    public static bool mIsApplicationFullVersion;
    public static bool mIsAddsAtBanner = true;
    public static bool _isAddRequestFromGoogle;

    public static GoogleBannerAdd _GoogleBannerTopAd = new GoogleBannerAdd(AdPosition.Top);
    public static GoogleBannerAdd _GoogleBannerBottomAd = new GoogleBannerAdd(AdPosition.Bottom);
    public static GoogleInterstitialAdd _GoogleIntertitalFullAd = new GoogleInterstitialAdd();

    static InitializeAddHandler()
    {
        _GoogleIntertitalFullAd.RequestGoogleAdd();
    }

    /// <summary>
    /// No full-screen ad is shown at this position: the scene loads straight away.
    /// </summary>
    public static void StartSkipFullAdd(AddPosition position, string sceneName)
    {
        mAddPosition = position;
        Application.LoadLevel(sceneName);
    }
}
