// Stand-in for the Google Mobile Ads SDK, not the SDK: no ad server. Every request loads at once;
// Show and Hide change the ad's own state and log it.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api {
	public enum AdSize { SmartBanner }

	public enum AdPosition { Bottom }

	public class AdRequest {
		public class Builder {
			public AdRequest Build() {
				return new AdRequest();
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs {
		public string Message;
	}

	public class Ad {
		public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		protected bool loaded, shown;

		public void LoadAd(AdRequest request) {
			loaded = true;
			Debug.Log(GetType().Name + " loaded");
			if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
		}
	}

	// A banner shows once loaded.
	public class BannerView : Ad {
		public BannerView(string adUnitId, AdSize size, AdPosition position) {
		}

		public void Hide() {
			shown = false;
			Debug.Log("BannerView hidden");
		}
	}

	public class InterstitialAd : Ad {
		public InterstitialAd(string adUnitId) {
		}

		public bool IsLoaded() {
			return loaded;
		}

		public void Show() {
			shown = true;
			Debug.Log("InterstitialAd shown");
		}

		public void Destroy() {
			loaded = shown = false;
			Debug.Log("InterstitialAd destroyed");
		}
	}
}
