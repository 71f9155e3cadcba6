/*
 * Wraps the Google Mobile Ads SDK for banner, medium rectangle, interstitial, native express and
 * rewarded video ads, picking iOS or Android IDs by Application.platform. Start initializes the
 * SDK with the app ID. Each Request method destroys the previous ad object, builds a new one,
 * attaches this script's handlers and loads it with CreateAdRequest. Handlers mostly print. A
 * loaded banner sets isBannerLoaded, a loaded medium rectangle is hidden and flagged, and a closed
 * interstitial triggers a new request.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

// Example Ad use for single Ads / Not integrated with Admob Manager.
public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    /// <summary>
    /// Start and the Request methods read the iOS fields on iOS and the Android fields elsewhere.
    /// </summary>
    public string andoirdAppId = string.Empty;
    public string iOSAppId = string.Empty;
    public string androidBannerId = string.Empty;
    public string androidInterstitialId = string.Empty;
    public string androidMediumBannerId = string.Empty;
  
    public  string iOSBannerId = string.Empty;
    public  string iOSInterstitialId = string.Empty;
    public  string iOSMediumBannerId = string.Empty;


    /// <summary>
    /// Each field holds the current ad object. Its Request method replaces it, and the public Show,
    /// Hide and IsLoaded methods act on what is stored here.
    /// </summary>
    private BannerView bannerView;
    private InterstitialAd interstitial;
    private NativeExpressAdView nativeExpressAdView;
    private RewardBasedVideoAd rewardBasedVideo;
    private BannerView mediumRectBanner;

    private float deltaTime = 0.0f;

    /// <summary>
    /// Set true by the load handlers. The request methods never clear them, so once true they stay
    /// true for this component.
    /// </summary>
    private bool isBannerLoaded =  false;
    private bool isMediumRectBannerLoaded = false;

    public static string OutputMessage
    {
        set { outputMessage = value;  }
    }

    private static string outputMessage = string.Empty;

    public void Start()
    {
        string appId = Application.platform == RuntimePlatform.IPhonePlayer ? iOSAppId : andoirdAppId;

        // Initialize the Google Mobile Ads SDK.
        MobileAds.SetiOSAppPauseOnBackground(true);
        // The app ID uses the same platform test as the ad unit IDs.
        MobileAds.Initialize(appId);
    }

    private AdRequest CreateAdRequest()
    {
        // Every load goes through here. It registers the simulator and one fixed device as test
        // devices, then adds a keyword, gender, birthday, child-directed flag false and a color_bg
        // extra, the same for every ad type.
        return new AdRequest.Builder()
                .AddTestDevice(AdRequest.TestDeviceSimulator)
                .AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
                .AddKeyword("game")
                .SetGender(Gender.Male)
                .SetBirthday(new DateTime(1985, 1, 1))
                .TagForChildDirectedTreatment(false)
                .AddExtra("color_bg", "9B30FF")
                .Build();
    }

    private void RequestBanner()
    {
        // Destroying the old view first leaves one banner per component. Handlers are attached
        // again because the old subscriptions belonged to the destroyed object.
        string adUnitId = Application.platform == RuntimePlatform.IPhonePlayer ? iOSBannerId : androidBannerId;

        // Clean up banner ad before creating a new one.
        if (bannerView != null)
        {
            bannerView.Destroy();
        }

        // Create a 320x50 banner at the top of the screen.
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);

        // Register for ad events.
        bannerView.OnAdLoaded += HandleAdLoaded;
        bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
        bannerView.OnAdOpening += HandleAdOpened;
        bannerView.OnAdClosed += HandleAdClosed;
        bannerView.OnAdLeavingApplication += HandleAdLeftApplication;

        // Load a banner ad.
        bannerView.LoadAd(this.CreateAdRequest());
    }

    private void RequestInterstitial()
    {
        // HandleInterstitialClosed calls back here, so a new interstitial starts loading after
        // each one is dismissed.
        string adUnitId = Application.platform == RuntimePlatform.IPhonePlayer ? iOSInterstitialId : androidInterstitialId;

        // Clean up interstitial ad before creating a new one.
        if (interstitial != null)
        {
            interstitial.Destroy();
        }

        // Create an interstitial.
        interstitial = new InterstitialAd(adUnitId);

        // Register for ad events.
        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitial.OnAdOpening += HandleInterstitialOpened;
        interstitial.OnAdClosed += HandleInterstitialClosed;
        interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

        // Load an interstitial ad.
        interstitial.LoadAd(this.CreateAdRequest());
    }

    private void RequestNativeExpressAdView()
    {
        // This ad unit ID is fixed rather than chosen by platform.
        string adUnitId = "YOUR_NATIVE_EXPRESS_AD_UNIT_ID";
        // Clean up native express ad before creating a new one.
        if (nativeExpressAdView != null) { nativeExpressAdView.Destroy(); }

        // Create a native express ad for a banner size of 320 x 150.
        nativeExpressAdView = new NativeExpressAdView(adUnitId,
                                                      new GoogleMobileAds.Api.AdSize(320, 150), AdPosition.Top);

        // Register for ad events.
        nativeExpressAdView.OnAdLoaded += HandleNativeExpressAdLoaded;
        nativeExpressAdView.OnAdFailedToLoad += HandleNativeExpresseAdFailedToLoad;
        nativeExpressAdView.OnAdOpening += HandleNativeExpressAdOpened;
        nativeExpressAdView.OnAdClosed += HandleNativeExpressAdClosed;
        nativeExpressAdView.OnAdLeavingApplication += HandleNativeExpressAdLeftApplication;

        // Load a native express ad.
        nativeExpressAdView.LoadAd(this.CreateAdRequest());
    }

    private void RequestRewardBasedVideo()
    {
        // The ad unit is passed with each load call, and no handlers are attached here, so the
        // RewardBasedVideo handlers below are not wired by this method.
        string adUnitId = "YOUR_REWARDED_VIDEO_AD_UNIT_ID";

        // Load a rewarded video ad.
        rewardBasedVideo.LoadAd(this.CreateAdRequest(), adUnitId);
    }

    private void RequestMediuRectBanner()
    {
        // The medium rectangle has its own platform IDs and sits bottom-left.
        string adUnitId = Application.platform == RuntimePlatform.IPhonePlayer ? iOSMediumBannerId : androidMediumBannerId;

        // Clean up banner ad before creating a new one.
        if (mediumRectBanner != null)
        {
            mediumRectBanner.Destroy();
        }


        // Create a 300x250 medium rectangle ad at the bottom left of the screen
        mediumRectBanner = new BannerView(adUnitId, AdSize.MediumRectangle, AdPosition.BottomLeft);

        // Register for ad events.
        mediumRectBanner.OnAdLoaded += HandleMediumRectAdLoaded;
        mediumRectBanner.OnAdFailedToLoad += HandleMediumRectAdFailedToLoad;
        mediumRectBanner.OnAdOpening += HandleMediumRectAdOpened;
        mediumRectBanner.OnAdClosed += HandleMediumRectAdClosed;
        mediumRectBanner.OnAdLeavingApplication += HandleMediumRectAdLeftApplication;

        // Load a banner ad.
        mediumRectBanner.LoadAd(this.CreateAdRequest());
    }

    private void ShowInterstitial()
    {
        // Shows only an interstitial that has finished loading; an early call just prints.
        // RequestInterstitial must have run so interstitial exists.
        if (interstitial.IsLoaded()) { interstitial.Show(); }
        else { MonoBehaviour.print("Interstitial is not ready yet"); }
    }

    private void ShowRewardBasedVideo()
    {
        if (rewardBasedVideo.IsLoaded()) { rewardBasedVideo.Show(); }
        else { MonoBehaviour.print("Reward based video ad is not ready yet"); }
    }

    #region Banner callback handlers

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLoaded event received");

        isBannerLoaded = true;
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
                            "HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdOpened event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLeftApplication event received");
    }

    #endregion

    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLoaded event received");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
                            "HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialOpened event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialClosed event received");

        // Requesting on close keeps the next interstitial loading for a later ShowInterstitialAds.
        RequestInterstitial();
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLeftApplication event received");
    }

    #endregion

    #region NativeExpress AdView callback handlers

    public void HandleNativeExpressAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleNativeExpressAdAdLoaded event received");

    }

    public void HandleNativeExpresseAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("HandleNativeExpressAdFailedToReceiveAd "
                            + "event received with message: " + args.Message);
    }

    public void HandleNativeExpressAdOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleNativeExpressAdAdOpened event received");
    }

    public void HandleNativeExpressAdClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleNativeExpressAdAdClosed event received");
    }

    public void HandleNativeExpressAdLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleNativeExpressAdAdLeftApplication event received");
    }
    #endregion

    #region RewardBasedVideoAd callback handlers

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLoaded event received");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
                            "HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoClosed event received");
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // Reward carries the granted type and amount. This handler only prints them, e.g.
        // "...received for 10 coins".
        string type = args.Type;
        double amount = args.Amount;
        MonoBehaviour.print(
                            "HandleRewardBasedVideoRewarded event received for " + amount.ToString() + " " + type);
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLeftApplication event received");
    }
    #endregion

    #region MediumRect callback handlers

    public void HandleMediumRectAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleMediumRectAdLoaded event received");
        // Hiding on load keeps the rectangle off-screen until ShowMediumRectBannerAds.
        // IsMediumRectBannerAdsLoaded returns true from here on.
        HideMediumRectBannerAds();
        isMediumRectBannerLoaded = true;
    }

    public void HandleMediumRectAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {

        MonoBehaviour.print(
                            "HandleMediumRectAdFailedToLoad event received with message: " + args.Message);
    }

    public void HandleMediumRectAdOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleMediumRectAdOpened event received");
    }

    public void HandleMediumRectAdClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleMediumRectAdClosed event received");
    }

    public void HandleMediumRectAdLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleMediumRectAdLeftApplication event received");
    }
    #endregion

    public void RequestBannerAds()
    {
        RequestBanner();
    }

    public bool IsBannerAdsLoaded()
    {
        return isBannerLoaded;
    }

    public void ShowBannerAds()
    {
        // bannerView is only set by RequestBannerAds, so call that first.
        bannerView.Show();
    }

    public void HideBannerAds()
    {
        bannerView.Hide();
    }

    public void RequestMediumRectBannerAds()
    {
        RequestMediuRectBanner();
    }

    public bool IsMediumRectBannerAdsLoaded()
    {
        return isMediumRectBannerLoaded;
    }

    public void ShowMediumRectBannerAds()
    {
        mediumRectBanner.Show();
    }

    public void HideMediumRectBannerAds()
    {
        mediumRectBanner.Hide();
    }

    public void RequestInterstitialAds()
    {
        RequestInterstitial();
    }

    public bool IsInterstitialAdsLoaded()
    { 
        // Needs RequestInterstitialAds to have run so interstitial exists.
        return interstitial.IsLoaded();
    }

    public void ShowInterstitialAds()
    {
        ShowInterstitial();
    }

    public void DestoryInterstitialAds()
    {
        // Destroys the current interstitial and starts loading a replacement at once.
        interstitial.Destroy();
        RequestInterstitial();
    }
}
