/*
 * Declares one parameterless callback, closedCallBack, that implementing classes must provide.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using GoogleMobileAds.Android;


public interface GoogleCallBack
{
    void closedCallBack();
}
