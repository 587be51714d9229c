#if UNITY_EDITOR || UNITY_ANDROID || UNITY_IOS || UNITY_WINRT
using System.Collections.Generic;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    public interface ICustomNativeTemplateClient
    {
        // Gets the template ID.
        string GetTemplateId();

        // Gets the byte array for a given key.
        byte[] GetImageByteArray(string key);

        // Gets the list of asset names.
        List<string> GetAvailableAssetNames();

        // Gets the text asset for a key.
        string GetText(string key);

        // Performs a click on the named asset.
        void PerformClick(string assetName);

        // Records an impression.
        void RecordImpression();
    }
}
#endif
