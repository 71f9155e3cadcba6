namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Native ad template types.
    /// </summary>
    public enum NativeAdType {
        /// <summary>
        /// A template native ad, where the layout is provided from server. See the
        /// <see cref="CustomNativeTemplateAd"/> class.
        /// </summary>
        CustomTemplate
    }
}
