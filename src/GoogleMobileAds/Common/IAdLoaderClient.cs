#if UNITY_EDITOR || UNITY_ANDROID || UNITY_IOS || UNITY_WINRT
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    public interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Loads the ad with the AdRequest.
        void LoadAd(AdRequest request);
    }
}
#endif
