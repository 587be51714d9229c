#if UNITY_EDITOR || UNITY_ANDROID || UNITY_IOS

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the position that will be used to display a banner ad.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Aligns the ad to the top of the screen.
        /// </summary>
        Top,
        /// <summary>
        /// Aligns the ad to the bottom of the screen.
        /// </summary>
        Bottom,
        /// <summary>
        /// Aligns the ad to the top left of the screen.
        /// </summary>
        TopLeft,
        /// <summary>
        /// Aligns the ad to the top right of the screen.
        /// </summary>
        TopRight,
        /// <summary>
        /// Aligns the ad to the bottom left of the screen.
        /// </summary>
        BottomLeft,
        /// <summary>
        /// Aligns the ad to the bottom right of the screen.
        /// </summary>
        BottomRight,
        /// <summary>
        /// Aligns the ad to the center of the screen.
        /// </summary>
        Center
    }

    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}
#endif
