/*
 * Routes ad calls from the rest of the game to the GoogleMobileAdsDemoScript found in the scene.
 * Whether ads show depends on the DataGame asset taken from UIHandler. One instance survives scene
 * loads. Start finds both objects and requests banner, medium rectangle and interstitial ads up
 * front, so the other methods expect Start to have run. Interstitial calls are throttled by
 * counters kept in DataGame.
 */
using UnityEngine;

public class AdmobManager : MonoBehaviour
{
	#region SINGLETON
	public static AdmobManager Instance;
	#endregion

	private GoogleMobileAdsDemoScript googleAds;
	private DataGame dataGame;
	#region MONOBEHAVIOUR METHODS
	void Awake()
	{
		InstantiateController();
	}

	void InstantiateController()
	{
		// The first instance claims the static slot and is kept across scene loads. Any later copy
		// destroys its own GameObject, so callers always reach the first one.
		if(Instance==null) {
			Instance=this;
			DontDestroyOnLoad(gameObject);
		}
		else if(this!= Instance) {
			Destroy(gameObject);
		}
	}
	#endregion

	void Start()
	{
		Debug.Log("start admoManager");
		dataGame=FindObjectOfType<UIHandler>().dataGame;
		googleAds = FindObjectOfType<GoogleMobileAdsDemoScript>();
		googleAds.RequestBannerAds();
		googleAds.RequestMediumRectBannerAds();
		googleAds.RequestInterstitialAds();
	}

	#region BANNER ADS METHODS
	public bool IsBannerAdsLoaded() {
		return googleAds.IsBannerAdsLoaded();
	}

	public void ShowInGameBannerAds() {
		// Only the value 1 shows the banner; any other value, including 0, hides it.
		if(dataGame.Banneringameon==1) {
			Debug.Log("Awake dataGame.Banneringameon show");
			googleAds.ShowBannerAds();
		}
		else {
			Debug.Log("Awake dataGame.Banneringameon hide");
			googleAds.HideBannerAds();
		}
	}

	public void ShowOutGameBannerAds() {
		if(dataGame.Banneroutgameon==1) {
			Debug.Log("Awake dataGame.Banneroutgameon show");
			googleAds.ShowBannerAds();
		}
		else {
			Debug.Log("Awake dataGame.Banneroutgameon hide");
			googleAds.HideBannerAds();
		}
	}

	public void HideBannerAds() {
		googleAds.HideBannerAds();
	}
	#endregion 

	//Medium Rect Banner Ads
	#region MEDIUM RECT BANNER ADS METHODS
	public bool IsMediumRectBannerAdsLoaded() {
		return googleAds.IsMediumRectBannerAdsLoaded();
	}

	public void ShowMediumRectBannerAds() {
		googleAds.ShowMediumRectBannerAds();
	}

	public void HideMediumRectBannerAds() {
		googleAds.HideMediumRectBannerAds();
	}
	#endregion

	#region INTERSTITIAL ADS METHODS
	public bool IsInterstitialLoaded()
	{
		return googleAds.IsInterstitialAdsLoaded();
	}

	public void ShowInterstitialAds()
	{
		Debug.Log ("ShowInterstitialAds");
		// A frequency of 0 turns interstitials off and leaves the counter untouched. Otherwise the
		// ad shows on every Nth call. With frequency 3, the first two calls raise the count to 1
		// and 2; the third reaches 3, resets the count to 0 and shows the ad.
		if (dataGame.Intertialfrequency != 0) {
			dataGame.IntertialfrequencyCurentCount += 1;
			Debug.Log ("ShowInterstitialAds:" + dataGame.Intertialfrequency + " / " + dataGame.IntertialfrequencyCurentCount);
			if (dataGame.IntertialfrequencyCurentCount == dataGame.Intertialfrequency) {
				dataGame.IntertialfrequencyCurentCount = 0;
				googleAds.ShowInterstitialAds ();
			} 
		}
	}

	public void ShowInterstitialAdsOfGameOver()
	{
		Debug.Log ("ShowInterstitialAds");
		// Same throttle as ShowInterstitialAds, but with its own counter pair, so game-over calls
		// are counted separately.
		if (dataGame.IntertialfrequencyGameOver != 0) {
			dataGame.IntertialfrequencyGameOverCurentCount += 1;
			Debug.Log ("ShowInterstitialAds:" + dataGame.IntertialfrequencyGameOver + " / " +  dataGame.IntertialfrequencyGameOverCurentCount);
			if (dataGame.IntertialfrequencyGameOverCurentCount == dataGame.IntertialfrequencyGameOver) {
				dataGame.IntertialfrequencyGameOverCurentCount= 0;
				googleAds.ShowInterstitialAds ();
			} 
		}
	}
	#endregion
}
