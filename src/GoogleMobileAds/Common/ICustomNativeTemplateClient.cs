#if UNITY_ANDROID || UNITY_IOS
namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;
    using GoogleMobileAds.Api;

    /// <summary>
    /// Native Custom template ad client interface.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Gets the template ID of the custom native template ad.
        /// </summary>
        string GetTemplateId();

        /// <summary>
        /// Gets the asset with the given assetName, but only if it is an image asset. Since it's
        /// not possible to serialize an <see cref="Texture2D"/> without changing it to a PNG or JPG
        /// first, the raw bytes of the image data are returned instead. It is the client's
        /// responsibility to create a <see cref="Texture2D"/> out of these bytes.
        /// </summary>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Gets the list of available image names in this native ad.
        /// </summary>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Gets the string value of the asset with given key.
        /// </summary>
        string GetText(string key);

        /// <summary>
        ///  Performs a click action as though the user had clicked on the asset with name
        ///  |assetName|, which will trigger the ad opening.
        /// </summary>
        void PerformClick(string assetName);

        /// <summary>
        /// Records an impression for this native ad.
        /// </summary>
        void RecordImpression();
    }
}
#endif
