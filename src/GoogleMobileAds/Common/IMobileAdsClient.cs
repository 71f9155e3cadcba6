#if UNITY_ANDROID || UNITY_IOS
namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Mobile Ads Client interface.
    /// </summary>
    public interface IMobileAdsClient
    {
        /// <summary>
        /// Initializes the mobile ads instance.
        /// </summary>
        void Initialize(string appId);

        /// <summary>
        /// Sets the application's volume.
        /// </summary>
        void SetApplicationVolume(float volume);

        /// <summary>
        /// Sets whether the application is musted.
        /// </summary>
        void SetApplicationMuted(bool muted);

        /// <summary>
        /// Sets whether if the iOS application should be paused in the
        /// background. This setter function is only applicable on iOS.
        /// </summary>
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
#endif
