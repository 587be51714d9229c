#if UNITY_EDITOR || UNITY_ANDROID || UNITY_IOS || UNITY_WINRT
using System;

namespace GoogleMobileAds.Common
{
    public interface IMobileAdsClient
    {
        void Initialize(String appId);

        // Sets the application volume.
        void SetApplicationVolume(float volume);

        // Mutes or unmutes the application.
        void SetApplicationMuted(bool muted);
    }
}
#endif
