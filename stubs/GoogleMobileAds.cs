// Plain stand-in for the Google Mobile Ads service (GoogleMobileAds.Api), which is not reachable
// here: an ad loads at once; a full-screen ad opens and closes when shown, and is then used up.
using System;

namespace GoogleMobileAds.Api
{
	public enum Gender { Male }
	public enum AdPosition { Top }

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize ();
	}

	public class AdFailedToLoadEventArgs : EventArgs { public string Message { get; set; } }

	public class Reward : EventArgs
	{
		public string Type { get; set; }
		public double Amount { get; set; }
	}

	public class AdRequest
	{
		public const string TestDeviceSimulator = "SIMULATOR";

		public class Builder
		{
			/// <summary>
			/// Every builder setting is dropped in this stub and Build returns an empty request,
			/// whereas the real builder carries these settings into the request.
			/// </summary>
			public Builder AddTestDevice (string id) { return this; }
			public Builder AddKeyword (string keyword) { return this; }
			public Builder SetGender (Gender gender) { return this; }
			public Builder SetBirthday (DateTime birthday) { return this; }
			public Builder TagForChildDirectedTreatment (bool tag) { return this; }
			public Builder AddExtra (string key, string value) { return this; }
			public AdRequest Build () { return new AdRequest (); }
		}
	}

	public class Ad
	{
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		protected bool loaded;

		protected void Load ()
		{
			loaded = true;
			if (OnAdLoaded != null) OnAdLoaded (this, EventArgs.Empty);
		}
		public bool IsLoaded () { return loaded; }
		protected void Open ()
		{
			loaded = false;
			if (OnAdOpening != null) OnAdOpening (this, EventArgs.Empty);
		}
		protected void Close ()
		{
			if (OnAdClosed != null) OnAdClosed (this, EventArgs.Empty);
		}
	}

	public class BannerView : Ad
	{
		public BannerView (string adUnitId, AdSize adSize, AdPosition position) { }
		public void LoadAd (AdRequest request) { Load (); }
		public void Show () { }
	}

	public class InterstitialAd : Ad
	{
		public InterstitialAd (string adUnitId) { }
		public void LoadAd (AdRequest request) { Load (); }
		public void Show ()
		{
			if (!loaded) return;
			Open ();
			Close ();
		}
	}

	public class RewardBasedVideoAd : Ad
	{
		public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd ();
		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;

		public void LoadAd (AdRequest request, string adUnitId) { Load (); }
		public void Show ()
		{
			if (!loaded) return;
			Open ();
			if (OnAdStarted != null) OnAdStarted (this, EventArgs.Empty);
			// The reward here is always type "reward" with amount 1, unlike the real service,
			// which reports the reward configured for the ad unit.
			if (OnAdRewarded != null) OnAdRewarded (this, new Reward { Type = "reward", Amount = 1 });
			Close ();
		}
	}
}
