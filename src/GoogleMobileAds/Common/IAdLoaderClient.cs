#if UNITY_ANDROID || UNITY_IOS
namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    /// <summary>
    /// Native ad loader interface used by the mediator.
    /// </summary>
    public interface IAdLoaderClient
    {
        /// <summary>
        /// Occurs when an <see cref="NativeAd"/> for template type
        /// <see cref="NativeAdType.CustomTemplate"/> is loaded.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Occurs when an <see cref="NativeAd"/> for any format failed to load.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        
        /// <summary>
        /// Loads an <see cref="NativeAd"/>.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}
#endif
