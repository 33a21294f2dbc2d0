// Stand-in for Google Mobile Ads: no ad network. An interstitial says what it was asked to do; a
// loaded ad is shown once, then must be loaded again.
namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public Builder AddTestDevice(string deviceId) => this;
			public AdRequest Build() => new();
		}
	}

	public class InterstitialAd {
		readonly string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

		public void LoadAd(AdRequest request) {
			loaded = true;
			Console.WriteLine("AdMob: interstitial loaded for " + adUnitId);
		}

		public bool IsLoaded() => loaded;

		public void Show() {
			loaded = false;
			Console.WriteLine("AdMob: interstitial shown");
		}
	}
}
