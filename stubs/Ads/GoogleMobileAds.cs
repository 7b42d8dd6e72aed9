// Stand-in for the Google Mobile Ads plugin (an ad service that is not rebuilt), namespace
// GoogleMobileAds.Api: banner views and ad requests. Every call is accepted and logged. LoadAd
// makes the banner available and raises AdLoaded at once; Show and Hide only log.

using System;
using UnityEngine;

namespace GoogleMobileAds.Api {
	public enum AdPosition { Top, TopRight }

	public class AdSize {
		public static AdSize Banner { get; } = new AdSize();
	}

	public class AdRequest {
		public class Builder {
			public Builder AddTestDevice(string deviceId) {
				return this;
			}

			public AdRequest Build() {
				return new AdRequest();
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs {
		public string Message { get; set; }
	}

	public class BannerView {
		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosing;
		public event EventHandler<EventArgs> AdClosed;
		public event EventHandler<EventArgs> AdLeftApplication;

		readonly string adUnitId;
		readonly AdPosition position;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) {
			this.adUnitId = adUnitId;
			this.position = position;
			Debug.Log("GoogleMobileAds BannerView created: " + adUnitId + " at " + position);
		}

		public void LoadAd(AdRequest request) {
			Debug.Log("GoogleMobileAds BannerView LoadAd: " + adUnitId + " at " + position);
			if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
		}

		public void Show() {
			Debug.Log("GoogleMobileAds BannerView Show: " + adUnitId + " at " + position);
		}

		public void Hide() {
			Debug.Log("GoogleMobileAds BannerView Hide: " + adUnitId + " at " + position);
		}
	}
}
