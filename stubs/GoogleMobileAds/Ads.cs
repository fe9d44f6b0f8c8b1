// Stand-in for the Google Mobile Ads plug-in: ads load at once and raise OnAdLoaded, or OnAdFailedToLoad
// while the device is offline; a loaded banner shows; Show puts an interstitial or a video on screen
// (printed) until the host closes it through AdScreen, which rewards a video, then raises OnAdClosed. No
// ad network is reached.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public enum AdPosition { Top, Bottom }

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class Reward : EventArgs
	{
	}

	/// <summary>Host-facing: what the player sees of the ads, and the close button of a full-screen ad.</summary>
	public static class AdScreen
	{
		internal static AdUnit showing;
		public static bool bannerVisible;

		public static string onScreen { get { return showing == null ? null : showing.kind; } }

		public static void Close()
		{
			AdUnit ad = showing;
			showing = null;
			if (ad != null)
				ad.Closed();
		}

		internal static void Reset()
		{
			showing = null;
			bannerVisible = false;
			RewardBasedVideoAd.instance = null;
		}
	}

	public class AdUnit
	{
		internal readonly string kind;
		bool loaded;
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		internal AdUnit(string kind) { this.kind = kind; }

		public bool IsLoaded() { return loaded; }

		protected bool Load()
		{
			if (UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.NotReachable)
			{
				if (OnAdFailedToLoad != null)
					OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "Network Error" });
				return false;
			}
			loaded = true;
			if (OnAdLoaded != null)
				OnAdLoaded(this, EventArgs.Empty);
			return true;
		}

		public virtual void Show()
		{
			loaded = false;
			AdScreen.showing = this;
			Console.WriteLine("ad: " + kind + " on screen");
			if (OnAdOpening != null)
				OnAdOpening(this, EventArgs.Empty);
		}

		internal virtual void Closed()
		{
			Console.WriteLine("ad: " + kind + " closed");
			if (OnAdClosed != null)
				OnAdClosed(this, EventArgs.Empty);
		}

		public void Destroy() { loaded = false; }
	}

	public class InterstitialAd : AdUnit
	{
		public InterstitialAd(string adUnitId) : base("interstitial") { }

		public void LoadAd(AdRequest request) { Load(); }
	}

	public class RewardBasedVideoAd : AdUnit
	{
		internal static RewardBasedVideoAd instance;
		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;

		RewardBasedVideoAd() : base("video") { }

		public static RewardBasedVideoAd Instance { get { return instance ?? (instance = new RewardBasedVideoAd()); } }

		public void LoadAd(AdRequest request, string adUnitId) { Load(); }

		public override void Show()
		{
			base.Show();
			if (OnAdStarted != null)
				OnAdStarted(this, EventArgs.Empty);
		}

		internal override void Closed()
		{
			if (OnAdRewarded != null)
				OnAdRewarded(this, new Reward());
			base.Closed();
		}
	}

	public class BannerView : AdUnit
	{
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base("banner") { }

		public void LoadAd(AdRequest request)
		{
			if (Load())
				Show();
		}

		public override void Show()
		{
			AdScreen.bannerVisible = true;
			Console.WriteLine("ad: banner shown");
		}

		public void Hide()
		{
			AdScreen.bannerVisible = false;
			Console.WriteLine("ad: banner hidden");
		}
	}
}
