/*
 * Wraps the Google Mobile Ads interstitial, banner and rewarded video behind one persistent
 * object. Awake keeps the first instance alive across scene loads and destroys later copies. Start
 * hooks the rewarded video events on the shared instance and begins loading an interstitial. Each
 * Request method creates or loads its ad with the request from createAdRequest, and the matching
 * Show method displays it. ShowBigBanner and ShowRewardBasedVideo only show an ad once it reports
 * as loaded. The event handlers just print decoded messages.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class ShowAdmob : MonoBehaviour {

	private static ShowAdmob mInstance = null;
	public static ShowAdmob Instance {
		get {
			if (mInstance == null) {
				mInstance = FindObjectOfType<ShowAdmob>();
			}
			return mInstance;
		}
	}
	private BannerView bannerView;
	private InterstitialAd interstitial;
	public RewardBasedVideoAd rewardBasedVideo;
	
	public string banerUnitId;
	public string interUnitId;
	
	/* Start Using Code */
	

	void Awake () {
		// A later copy is destroyed, so mInstance stays on the first object, which
		// DontDestroyOnLoad keeps across scenes.
		if(mInstance)
		{
			DestroyObject (gameObject);
		}
		else
		{
			mInstance = this;
			DontDestroyOnLoad (gameObject);
		}	
	}
	
	
	void Start () {
		// Get singleton reward based video ad reference.
		this.rewardBasedVideo = RewardBasedVideoAd.Instance;

		// RewardBasedVideoAd is a singleton, so handlers should only be registered once.
		this.rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
		this.rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
		this.rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
		this.rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
		this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
		this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
		this.rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;
		// Starts loading the interstitial at launch so that ShowBigBanner can show it later.
		RequestShowBigBanner ();
	}
	void Update () {
	}
	
	/// <summary>
	/// Creates a new smart-size banner at the top for banerUnitId and loads it. ShowSmallBanner
	/// needs this to have run first, because bannerView is only assigned here.
	/// </summary>
	public void RequestShowSmallBanner() {
		// SmartBanner
		bannerView = new BannerView(banerUnitId, AdSize.SmartBanner, AdPosition.Top);
		
		// Register for ad events.
		bannerView.OnAdLoaded += HandleAdLoaded;
		bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
		bannerView.OnAdOpening += HandleAdOpened;
		bannerView.OnAdClosed += HandleAdClosed;
		bannerView.OnAdLeavingApplication += HandleAdLeftApplication;
		
		// Load a banner ad.
		bannerView.LoadAd(createAdRequest());
	}
	
	/// <summary>
	/// Despite its name, this loads an interstitial for interUnitId, not a banner. Each call makes
	/// a new InterstitialAd and registers the handlers on it.
	/// </summary>
	public void RequestShowBigBanner () {
		// Initialize an InterstitialAd.
		interstitial = new InterstitialAd (interUnitId);
		
		// Register for ad events.
		interstitial.OnAdLoaded += HandleInterstitialLoaded;
		interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
		interstitial.OnAdOpening += HandleInterstitialOpened;
		interstitial.OnAdClosed += HandleInterstitialClosed;
		interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

		// Load an interstitial ad.
		interstitial.LoadAd(createAdRequest());
	}

	// Create an empty ad request.	
	private AdRequest createAdRequest () {
		// Every loader shares this request. It adds the simulator and one more test device, a
		// keyword, gender, birthday and child-directed settings, and one extra key-value pair.
		return new AdRequest.Builder()
				.AddTestDevice(AdRequest.TestDeviceSimulator)
				.AddTestDevice(EncryptManager.getInstance().decode("Xl5XX1hZWltUVy4nLygpKlxdXFxRWVpbVFUtLCwhKSo="))
				.AddKeyword(EncryptManager.getInstance().decode("CQ4ICQ=="))
				.SetGender(Gender.Male)
				.SetBirthday (new DateTime(1985, 1, 1))
				.TagForChildDirectedTreatment(false)
				.AddExtra(EncryptManager.getInstance().decode("DQAJAx4zDgs="), EncryptManager.getInstance().decode("Vy1WXCoq"))
				.Build();
	}
	
	public void RequestRewardBasedVideo()
	    {
		// The ad unit id is decoded at runtime and passed, with the common request, to the shared
		// RewardBasedVideoAd singleton.
		string adUnitId = EncryptManager.getInstance().decode("JyE2KT44My0iKj0qJSgzPik7Lz0hMy4tPykoMTksKCkjMy0oMTorJTgzJSgzJio3KQ==");
	        this.rewardBasedVideo.LoadAd(createAdRequest(), adUnitId);
	    }
	/* End Using Code */
	
	
	/* Start Function */
	public void ShowBigBanner () {
    	// Shows the interstitial only if it has finished loading. Otherwise it just prints a
    	// message and retries nothing.
    	if (interstitial.IsLoaded()) {
          interstitial.Show();
        } else {
            print(EncryptManager.getInstance().decode("JwERCR4fGAUYBw4JTAUfTAIDGk8XCQ0IFUwVCxtL"));
        }
	}

	public void ShowSmallBanner(){
		// Calls Show on the banner made by RequestShowSmallBanner.
		bannerView.Show ();
	}

	public void ShowRewardBasedVideo() {
        // Shows the rewarded video only once it is loaded. Otherwise it prints a message and
        // requests nothing.
        if (this.rewardBasedVideo.IsLoaded()) {
            this.rewardBasedVideo.Show();
        } else {
            print(EncryptManager.getInstance().decode("PAoSDR4ITA4NHQoBTBoFCAkDTg4BTAUfTAIDGk8XCQ0IFUwVCxtL"));
        }
    }

	/* End Function */
	

	#region Banner callback handlers
	
	public void HandleAdLoaded(object sender, EventArgs args)
	{
		// The banner handlers only print; none of them change any state.
		print(EncryptManager.getInstance().decode("Jg4LCAAJLQggAQ4BCQhMCRoJABtFHgkPCQUaCwtL"));
	}
	
	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		// Appends the error message from the event args to the decoded prefix.
		print(EncryptManager.getInstance().decode("Jg4LCAAJKg0FAgoBOAM+CQ8JBxkALQhMCRoJABtFHgkPCQUaCwtFGwUYBEwBCxwWDQsJVkw=") + args.Message);
	}
	
	public void HandleAdOpened(object sender, EventArgs args)
	{
		print(EncryptManager.getInstance().decode("Jg4LCAAJLQgjHgoLCQhMCRoJABtFHgkPCQUaCws="));
	}
	
	void HandleAdClosing(object sender, System.EventArgs args)
	{
		print(EncryptManager.getInstance().decode("Jg4LCAAJLQgvAgAWBQILTAkaCwERTB4JDwkFGAoB"));
	}
	
	public void HandleAdClosed(object sender, System.EventArgs args)
	{
		print(EncryptManager.getInstance().decode("Jg4LCAAJLQgvAgAWCQhMCRoJABtFHgkPCQUaCws="));
	}
	
	public void HandleAdLeftApplication(object sender, System.EventArgs args)
	{
		print(EncryptManager.getInstance().decode("Jg4LCAAJLQggCwkRLRwcAAUPDxsMAwJMCRoJABtFHgkPCQUaCws="));
	}
	#endregion
	
	
	
	
	#region Interstitial callback handlers
	
	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		// The interstitial handlers also only print, so nothing here reloads the interstitial
		// after it closes or fails.
		print(EncryptManager.getInstance().decode("Jg4LCAAJJQIYCx0WGAUYBQ0AIgAECAkITAkaCwERTB4JDwkFGAoBQg=="));
	}
	
	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print(EncryptManager.getInstance().decode("Jg4LCAAJJQIYCx0WGAUYBQ0AKA4MAAkIOAMgAQ4BTAkaCQIYTh0ADwkFGgkIThgMGARMAQkfHQ4CCVZM") + args.Message);
	}
	
	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		print(EncryptManager.getInstance().decode("Jg4LCAAJJQIYCx0WGAUYBQ0AIR8AAgkITAkaCwERTB4JDwkFGAoB"));
	}
	
	void HandleInterstitialClosing(object sender, EventArgs args)
	{
		print(EncryptManager.getInstance().decode("Jg4LCAAJJQIYCx0WGAUYBQ0ALQMKHwUCC0wJGAoLGEweCQ8JBxkACA=="));
	}
	
	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		print(EncryptManager.getInstance().decode("Jg4LCAAJJQIYCx0WGAUYBQ0ALQMKHwkITAkaCwERTB4JDwkFGAoB"));
	}
	
	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		print(EncryptManager.getInstance().decode("Jg4LCAAJJQIYCx0WGAUYBQ0AIgoDGC0cHAAFDQ4RBQMCTAkaCwERTB4JDwkFGAoB"));
	}
	
	
	#endregion
	
	
	/**************************************************************************************************
	 * 
	 * 
	 * 						REWARD BASED VIDEO ADS
	 * 								ADMOB
	 * 
	 * 
	 **************************************************************************************************/
	#region RewardBasedVideo callback handlers
	
	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
	{
		// The rewarded video handlers print as well; Start attaches them once to the shared
		// instance.
		print(EncryptManager.getInstance().decode("Jg4LCAAJPgkbDx0BLg0fCQg6BwsAAyADDQgJCk8AGgkCGEweCwwABRoJCEI="));
	}
	
	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print(EncryptManager.getInstance().decode("Jg4LCAAJPgkbDx0BLg0fCQg6BwsAAyoNBQAJCjsKIAMNCEwJGAoLGEweCQ8JBxkACEwbBRgETgIAHx8NCwlWTg==") + args.Message);
	}
	
	public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
	{
		print(EncryptManager.getInstance().decode("Jg4LCAAJPgkbDx0BLg0fCQg6BwsAAyMcCQIJCk8AGgkCGEweCwwABRoJCA=="));
	}
	
	public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
	{
		print(EncryptManager.getInstance().decode("Jg4LCAAJPgkbDx0BLg0fCQg6BwsAAz8YDR4YCwtFCRoJAhhMHAoGCQUaCQg="));
	}
	
	public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
		print(EncryptManager.getInstance().decode("Jg4LCAAJPgkbDx0BLg0fCQg6BwsAAy8AAx8JCk8AGgkCGEweCwwABRoJCA=="));
	}
	
	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		string type = args.Type;
		double amount = args.Amount;
		// Logs the reward amount and type from the Reward args, joined by decoded text. No reward
		// is granted here.
		print(EncryptManager.getInstance().decode("Jg4LCAAJPgkbDx0BLg0fCQg6BwsAAz4JGw0eCgoBTAkaCQIYTh0ADwkFGgkITgkKHkw=") + amount.ToString() + EncryptManager.getInstance().decode("Tg==") + type);
	}
	
	public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
	{
		print(EncryptManager.getInstance().decode("Jg4LCAAJPgkbDx0BLg0fCQg6BwsAAyAJChgtHh8JBQ8NGAUDAE8AGgkCGEweCwwABRoJCA=="));
	}
	#endregion
}
