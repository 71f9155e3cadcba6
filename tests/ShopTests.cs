/*
 * Checks the coin shop, ads, analytics and the rate-us pop-up by reading tagged lines ("[ads]",
 * "[analytics]") that these services print into World.log. World.Run and World.During return only
 * what was printed while their action ran, so each assertion sees one step's output. Scenes.data
 * fields are changed mid-test to switch ads on, off, or to a given frequency. World.Start clears
 * the log and resets the statics each time, so those changes stay in the test that makes them.
 */
using Firebase.Messaging;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests
{
	[Fact]
	public void PacksArePricedUnpaidUnlessPaidAndCoinsAreKept()
	{
		World.Start();
		Assert.Equal("$0.99", World.Label("coinPanel/txt_price1"));
		Assert.Equal("$24.99", World.Label("coinPanel/txt_price4"));
		// Until StandInStore.paid is set, a purchase fails and the coin label stays at 0.
		Assert.Contains("OnPurchaseFailed", World.Run("buy 1"));
		Assert.Equal("0", World.Label("coinPanel/txt_coins"));
		Assert.Contains("Not supported on this platform", World.Run("restore"));

		StandInStore.paid = true;
		int[] added = { 200, 1000, 5000, 10000 };
		int coins = 0;
		for (int pack = 1; pack <= 4; pack++)
		{
			World.Run("buy " + pack);
			// The running total after packs 1 to 4 is 200, 1200, 6200, then 16200.
			coins += added[pack - 1];
			Assert.Equal(coins.ToString(), World.Label("coinPanel/txt_coins"));
		}
		// samePrefs reuses the prefs file, so coins bought before the reset are read back on boot.
		World.Start(samePrefs: true);
		Assert.Equal(coins.ToString(), World.Label("coinPanel/txt_coins"));
	}

	[Fact]
	public void AdsAreRequestedShownAndReloaded()
	{
		World.Start();
		// World.Start clears the log before booting, so this text is exactly the boot output.
		string start = string.Join("\n", World.log);
		Assert.Contains("[ads] request banner 320x50", start);
		Assert.Contains("[ads] request interstitial", start);
		Assert.Contains("[ads] request banner 300x250", start);
		Assert.Contains("[ads] hide banner 300x250", start);
		Assert.True(AdmobManager.Instance.IsMediumRectBannerAdsLoaded());
		// With default settings the in-game banner is shown, and going home shows no interstitial.
		Assert.Contains("[ads] show banner 320x50", World.Run("team 11 1"));
		Assert.DoesNotContain("[ads] show interstitial", World.Run("board", "home"));

		// Banneringameon 0 makes starting a game hide the banner, and going home now shows an
		// interstitial.
		Scenes.data.Banneringameon = 0;
		Assert.Contains("[ads] hide banner 320x50", World.Run("team 11 1"));
		string home = World.Run("board", "home");
		Assert.Contains("[ads] show interstitial", home);
		// Searching only after the show line checks that a fresh interstitial is requested after
		// one is shown.
		Assert.Contains("[ads] request interstitial", home.Substring(home.IndexOf("[ads] show interstitial")));

		Assert.Contains("[ads] show banner 320x50", World.During(AdmobManager.Instance.ShowOutGameBannerAds));
		Scenes.data.Banneroutgameon = 0;
		Assert.Contains("[ads] hide banner 320x50", World.During(AdmobManager.Instance.ShowOutGameBannerAds));

		// On the iPhone platform the ad script uses the iOS ids, so Start and each request method
		// are called directly to check them.
		Application.platform = RuntimePlatform.IPhonePlayer;
		GoogleMobileAdsDemoScript adUnits = World.Find<GoogleMobileAdsDemoScript>();
		adUnits.iOSAppId = "app-ios";
		adUnits.iOSBannerId = "banner-ios";
		adUnits.iOSInterstitialId = "interstitial-ios";
		adUnits.iOSMediumBannerId = "medium-rect-ios";
		string ios = World.During(() => { adUnits.Start(); adUnits.RequestBannerAds(); adUnits.RequestInterstitialAds(); adUnits.RequestMediumRectBannerAds(); });
		Assert.Contains("[ads] initialized app-ios", ios);
		Assert.Contains("[ads] request banner 320x50 banner-ios", ios);
		Assert.Contains("[ads] request interstitial interstitial-ios", ios);
		Assert.Contains("[ads] request banner 300x250 medium-rect-ios", ios);
	}

	[Fact]
	public void InterstitialsShowOnlyOnTheNthCallAndNeverForZero()
	{
		World.Start();
		Scenes.data.Intertialfrequency = 3;
		Scenes.data.IntertialfrequencyGameOver = 0;
		for (int call = 1; call <= 6; call++)
		{
			// Both methods run on every call; with game-over frequency 0 only the general one can
			// show, on calls 3 and 6, where call % 3 == 0.
			string shown = World.During(AdmobManager.Instance.ShowInterstitialAds) + World.During(AdmobManager.Instance.ShowInterstitialAdsOfGameOver);
			Assert.Equal(call % 3 == 0, shown.Contains("[ads] show interstitial"));
		}
		Scenes.data.IntertialfrequencyGameOver = 2;
		Scenes.data.Intertialfrequency = 0;
		// With game-over frequency 2 the first call shows nothing and the second shows an
		// interstitial; general frequency 0 never shows one.
		Assert.DoesNotContain("[ads] show", World.During(AdmobManager.Instance.ShowInterstitialAdsOfGameOver));
		Assert.Contains("[ads] show interstitial", World.During(AdmobManager.Instance.ShowInterstitialAdsOfGameOver));
		Assert.DoesNotContain("[ads] show", World.During(AdmobManager.Instance.ShowInterstitialAds));
	}

	[Fact]
	public void AnalyticsFollowTheGame()
	{
		World.Start();
		string start = string.Join("\n", World.log);
		Assert.Contains("[analytics] event login", start);
		Assert.Contains("[analytics] user property sign_up_method=Custom Login", start);
		Assert.Contains("[analytics] user property ActiveScreenName=Home", start);
		string match = World.Run("matches", "open 1", "play");
		Assert.Contains("[analytics] user property ActiveScreenName=GamePlay", match);
		Assert.Contains("[analytics] user property ActiveTeam=Top Matches -  Match -  1", match);
		Assert.Contains("[analytics] user property ActiveScreenName=Home", World.Run("board", "home"));

		FirebaseManager.Instance.SetUserId("bob");
		FirebaseManager.Instance.SetCurrentScreenEvent("Shop");
		FirebaseManager.Instance.SetCurrentScreenCustomEvent("Shop");
		// Deliver feeds a registration token and a message from a sender, whose handlers are
		// expected to log both.
		FirebaseMessaging.Deliver("token-1", "sender-1");
		string calls = string.Join("\n", World.log);
		Assert.Contains("[analytics] user id: bob", calls);
		Assert.Contains("[analytics] screen Shop (Stumps.cs)", calls);
		Assert.Contains("[analytics] event Active_Screen active_screen=Shop", calls);
		Assert.Contains("Received Registration Token: token-1", calls);
		Assert.Contains("Received a new message from: sender-1", calls);
	}

	[Fact]
	public void CloseShowsTheRateUsPopUpEveryRateUsCountTimes()
	{
		World.Start();
		World.Run("board", "close");
		Assert.False(World.Shown("ThirdPartyManager/RateUsPopUp"));
		// The first close shows no pop-up and the second does, and showing it resets
		// rateUsCurentCount to 0.
		World.Run("board cwc", "close");
		Assert.True(World.Shown("ThirdPartyManager/RateUsPopUp"));
		Assert.Equal(0, Scenes.data.rateUsCurentCount);
	}
}
