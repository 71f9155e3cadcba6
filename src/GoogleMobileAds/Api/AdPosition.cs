namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents a position on the screen that an ad should be displayed at.
    /// </summary>
    /// 
    public enum AdPosition
    {
                /// <summary>
        /// Indicates that the ad should be displayed at the center and top of the screen.
        /// </summary>
        Top,

        /// <summary>
        /// Indicates that the ad should be displayed at the center and bottom of the screen.
        /// </summary>
        Bottom,

        /// <summary>
        /// Indicates that the ad should be displayed at the top left of the screen.
        /// </summary>
        TopLeft,

        /// <summary>
        /// Indicates that the ad should be displayed at the top right of the screen.
        /// </summary>
        TopRight,

        /// <summary>
        /// Indicates that the ad should be displayed at the bottom left of the screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Indicates that the ad should be displayed at the bottom right of the screen.
        /// </summary>
        BottomRight,

        /// <summary>
        /// Indicates that the ad should be displayed at the center of the screen.
        /// </summary>
        Center

    }
}
