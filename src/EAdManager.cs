using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Loads an AdMob reward video and an interstitial on Awake. The banner is created only on the
/// first banner request.
/// </summary>
public class EAdManager : MonoBehaviour {

	private BannerView bannerView;
	private bool bannerLoaded = false;
	private InterstitialAd interstitial;
	private RewardBasedVideoAd rewardBasedVideo;

	private float deltaTime = 0.0f;

	void Awake()
	{
		InitAdmod();
	}

	/// <summary>
	/// Determines whether this instance has ad.
	/// </summary>
	/// <returns><c>true</c> if this instance has ad; otherwise, <c>false</c>.</returns>
	public bool hasAd()
	{
		// True when either format is ready; _ShowAds prefers the reward video when both are.
		return (interstitial!=null && interstitial.IsLoaded ()) ||(rewardBasedVideo!=null && rewardBasedVideo.IsLoaded ());
	}

	/// <summary>
	/// Requests the more ads.
	/// </summary>
	public void RequestMoreAds()
	{
		RequestInterstitial ();

		// Only reachable as null if this is called before Awake has run InitAdmod.
		if(rewardBasedVideo!=null)
			RequestRewardBasedVideo ();
    }

    public void _ShowAds()
	{
		// Expects InitAdmod to have run, so that both ads are non-null. Nothing is shown when
		// neither is loaded.
		if (rewardBasedVideo.IsLoaded ())
		{// Show reward video
			KPIManager.instance .CallLogAction (KPIElement.ShowAdmobVideoAds.ToString());
			this.rewardBasedVideo.Show ();

		} 
		else if (interstitial.IsLoaded ()) 
		{// Show interstitial
			KPIManager.instance .CallLogAction (KPIElement.ShowAdmobAds.ToString());
			interstitial.Show ();
		}
	}

	public void _ShowAdsBanner()
	{
		// The first call only creates and loads the banner. Later calls show it once
		// HandleAdLoaded has set bannerLoaded.
		if (bannerView == null) 
		{
			RequestBanner ();
		}
		else if (bannerLoaded) 
		{
			bannerView.Show ();
		}
	}

	public void _HideAdsBanner()
	{
		if (bannerView != null) 
		{
			bannerView.Hide ();
		}
	}

	private void InitAdmod()
	{
		// RewardBasedVideoAd.Instance is one shared object, so its handlers stay attached beyond
		// this component.
		rewardBasedVideo = RewardBasedVideoAd.Instance;

		// Called when an ad request has successfully loaded.
		rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
		// Called when an ad request failed to load.
		rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
		// Called when an ad is shown.
		rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
		// Called when the ad starts to play.
		rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
		// Called when the user should be rewarded for watching a video.
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		// Called when the ad is closed.
		rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
		// Called when the ad click caused the user to leave the application.
		rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;


		RequestMoreAds ();
	}

	void OnDestroy()
	{
		// The video ad outlives a scene reload: only the new scene's controller may start the round.
		rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
	}

	private void RequestBanner()
	{
		string bannerId = "ca-app-pub-0000000000000000/BANNER_AD_UNIT_ID";

		// Create a 320x50 banner at the top of the screen.
		bannerView = new BannerView(bannerId, AdSize.Banner, AdPosition.Top);
		// Register for ad events.
		bannerView.OnAdLoaded += HandleAdLoaded;
		bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
		bannerView.OnAdOpening += HandleAdOpened;
		bannerView.OnAdClosed += HandleAdClosed;
		bannerView.OnAdLeavingApplication += HandleAdLeftApplication;
		// Load a banner ad.
		bannerView.LoadAd(createAdRequest());
	}

	// Interstitial
	public void RequestInterstitial()
	{
		if (interstitial != null) 
		{
			// An interstitial object serves one load, so the old one is destroyed before a new one
			// replaces it.
			interstitial.Destroy ();
		}
		string interstitialId = "ca-app-pub-0000000000000000/INTERSTITIAL_AD_UNIT_ID";

		interstitial = new InterstitialAd(interstitialId);

		// Register for ad events.
		interstitial.OnAdLoaded += HandleInterstitialLoaded;
		interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
		interstitial.OnAdOpening += HandleInterstitialOpened;
		interstitial.OnAdClosed += HandleInterstitialClosed;
		interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;
		// Load an interstitial ad.
		interstitial.LoadAd(createAdRequest());
	}

	private AdRequest createAdRequest()
	{
		// A plain request with no test devices or targeting, shared by all three formats.
		return new AdRequest.Builder ().Build ();
	}

	// Reward Video
	public void RequestRewardBasedVideo()
	{
		string _adId = "ca-app-pub-0000000000000000/REWARDED_AD_UNIT_ID";

		// The ad unit id is passed on each load because the reward video instance is shared.
		this.rewardBasedVideo.LoadAd (createAdRequest (), _adId);
	}

	// Show
	private void ShowInterstitial()
	{
		// Showing code
		if (interstitial.IsLoaded()) {
			interstitial.Show();
		} else {
			print("Interstitial is not ready yet.");
		}
	}

	private void ShowRewardBasedVideo()
	{
		// Showing code
		if (rewardBasedVideo.IsLoaded ()) 
		{
			rewardBasedVideo.Show ();
		} 
		else 
		{
			print ("Reward based video ad is not ready yet.");
		}
	}

	#region banner callback handlers

	public void HandleAdLoaded(object sender, System.EventArgs args)
	{
		// Lets _ShowAdsBanner show the existing banner instead of requesting again.
		bannerLoaded = true;
		print("HandleAdLoaded event received.");
	}

	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		// The failed banner is dropped, so the next show requests a new one.
		bannerView.Destroy ();
		bannerView = null;
		print("HandleFailedToReceiveAd event received with message: "
			+ args.Message);
	}

	public void HandleAdOpened(object sender, System.EventArgs args)
	{
		print("HandleAdOpened event received");
	}

	void HandleAdClosing(object sender, System.EventArgs args)
	{
		print("HandleAdClosing event received");
	}

	/// <summary>
	/// Handles the ad closed.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="args">Argument us.</param>
	public virtual void HandleAdClosed(object sender, System.EventArgs args)
	{
		print("HandleAdClosed event received");

	}

	public void HandleAdLeftApplication(object sender, System.EventArgs args)
	{
		print("HandleAdLeftApplication event received");
	}
	#endregion

	#region Interstitial callback handlers

	public void HandleInterstitialLoaded(object sender, System.EventArgs args)
	{
		print("HandleInterstitialLoaded event received.");
	}

	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleInterstitialFailedToLoad event received with message: "
			+ args.Message);
	}

	public void HandleInterstitialOpened(object sender, System.EventArgs args)
	{		
		// Preloads the next interstitial as soon as this one opens, so one is loading while this
		// is on screen.
		RequestInterstitial();
		print("HandleInterstitialOpened event received");
	}

	void HandleInterstitialClosing(object sender, System.EventArgs args)
	{
		print("HandleInterstitialClosing event received");
	}

	/// <summary>
	/// Handles the interstitial closed.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="args">Argument us.</param>
	public virtual void HandleInterstitialClosed(object sender, System.EventArgs args)
	{
		print("HandleInterstitialClosed event received");
	}

	public void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
	{
		print("HandleInterstitialLeftApplication event received");
	}

	#endregion

	#region RewardBasedVideo callback handlers

	public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
	{
		print("HandleRewardBasedVideoLoaded event received.");
	}

	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleRewardBasedVideoFailedToLoad event received with message: "
			+ args.Message);
	}

	public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
	{
		// Starts loading the next reward video as soon as this one opens.
		RequestRewardBasedVideo ();
		print("HandleRewardBasedVideoOpened event received");
	}

	public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
	{
		print("HandleRewardBasedVideoStarted event received");
	}

	/// <summary>
	/// Handles the reward based video closed.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="args">Argument us.</param>
	public virtual void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
	{
		print("HandleRewardBasedVideoClosed event received");

	}

	/// <summary>
	/// Handles the reward based video rewarded.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="args">Argument us.</param>
	public virtual void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{

	}

	/// <summary>
	/// Handless the reaward based video left application.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="args">Argument us.</param>
	public void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
	{
		print("HandleRewardBasedVideoLeftApplication event received");
	}
	#endregion


}
