namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents gender for ad targeting.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Constant indicating an unknown gender.
        /// </summary>
        Unknown,

        /// <summary>
        /// Constant indicating male gender.
        /// </summary>
        Male,

        /// <summary>
        /// Constant indicating female gender.
        /// </summary>
        Female
    }
}
