/*
 * Declares NativeAdType, whose only member is CustomTemplate.
 */
namespace GoogleMobileAds.Api
{ 
    public enum NativeAdType
    {
        CustomTemplate
    }
}
