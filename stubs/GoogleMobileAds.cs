// Stand-in for the Google Mobile Ads plug-in (an ad service, not rebuilt): no ad is fetched or drawn.
// Loading an ad raises its loaded event; Show, Hide and Destroy are logged so that a run shows what a
// player would see; a shown interstitial is then closed by the player, raising its events.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		public static void SetiOSAppPauseOnBackground(bool pause) { }
		public static void Initialize(string appId) { Debug.Log("[ads] initialized " + appId); }
	}

	public class AdRequest
	{
		public const string TestDeviceSimulator = "SIMULATOR";

		public class Builder
		{
			public Builder AddTestDevice(string deviceId) { return this; }
			public Builder AddKeyword(string keyword) { return this; }
			public Builder SetGender(Gender gender) { return this; }
			public Builder SetBirthday(DateTime birthday) { return this; }
			public Builder TagForChildDirectedTreatment(bool tag) { return this; }
			public Builder AddExtra(string key, string value) { return this; }
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(320, 50);
		public static readonly AdSize MediumRectangle = new AdSize(300, 250);
		public readonly int width, height;
		public AdSize(int width, int height) { this.width = width; this.height = height; }
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class Reward : EventArgs
	{
		public string Type;
		public double Amount;
	}

	/// <summary>What every ad format shares: its unit id, events and load.</summary>
	public class Ad
	{
		protected readonly string kind;
		bool loaded;
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		protected Ad(string adUnitId, string kind) { this.kind = kind + " " + adUnitId; }

		public void LoadAd(AdRequest request)
		{
			Debug.Log("[ads] request " + kind);
			loaded = true;
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public bool IsLoaded() { return loaded; }

		public void Show()
		{
			Debug.Log("[ads] show " + kind);
			if (!(this is InterstitialAd)) return;
			loaded = false;
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			Debug.Log("[ads] the player closes " + kind);
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}

		public void Hide() { Debug.Log("[ads] hide " + kind); }
		public void Destroy() { Debug.Log("[ads] destroy " + kind); }
	}

	public class BannerView : Ad
	{
		public BannerView(string adUnitId, AdSize size, AdPosition position) : base(adUnitId, "banner " + size.width + "x" + size.height) { }
	}

	public class NativeExpressAdView : Ad
	{
		public NativeExpressAdView(string adUnitId, AdSize size, AdPosition position) : base(adUnitId, "native express") { }
	}

	public class InterstitialAd : Ad
	{
		public InterstitialAd(string adUnitId) : base(adUnitId, "interstitial") { }
	}

	public class RewardBasedVideoAd : Ad
	{
		RewardBasedVideoAd() : base(string.Empty, "rewarded video") { }
		public void LoadAd(AdRequest request, string adUnitId) { LoadAd(request); }
	}
}
