// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): an interstitial ad that loads at once and, shown, opens and closes.
using System;

namespace GoogleMobileAds.Api {
	public class InterstitialAd {
		bool loaded;

		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed;
#pragma warning disable CS0067 // the stand-in never fails to load
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
#pragma warning restore CS0067

		public InterstitialAd (string adUnitId) {}

		public void LoadAd (AdRequest request) {
			loaded = true;
			if (OnAdLoaded != null)
				OnAdLoaded (this, EventArgs.Empty);
		}

		public bool IsLoaded () {
			return loaded;
		}

		// Shown, the ad is used up: not loaded unless a handler loads a new one.
		public void Show () {
			if (!loaded)
				return;
			loaded = false;
			if (OnAdOpening != null)
				OnAdOpening (this, EventArgs.Empty);
			if (OnAdClosed != null)
				OnAdClosed (this, EventArgs.Empty);
		}
	}

	public class AdRequest {
		AdRequest () {}

		public class Builder {
			public AdRequest Build () {
				return new AdRequest ();
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs {}
}
