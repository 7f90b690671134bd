// Stand-in for Google's mobile ads plug-in (an ad service, not rebuilt): it shows no ad, and prints the
// ones the game asks for.
using System;

namespace GoogleMobileAds.Api {
	public enum AdSize { SmartBanner }

	public enum AdPosition { Bottom }

	public class AdRequest {
		public class Builder {
			public AdRequest Build(){
				return new AdRequest();
			}
		}
	}

	public class BannerView {
		private string AdUnitId;
		private AdSize Size;
		private AdPosition Position;

		public BannerView(string AdUnitId, AdSize Size, AdPosition Position){
			this.AdUnitId = AdUnitId;
			this.Size = Size;
			this.Position = Position;
		}

		public void LoadAd(AdRequest Request){
			Console.WriteLine("ad: banner " + AdUnitId + ", " + Size + " at " + Position);
		}

		public void Destroy(){
			Console.WriteLine("ad: banner " + AdUnitId + " removed");
		}
	}

	/// <summary>
	/// A full-screen ad that the user closes as soon as it shows.
	/// </summary>
	public class InterstitialAd {
		private string AdUnitId;
		private bool Loaded;

		public event EventHandler<EventArgs> AdClosed;

		public InterstitialAd(string AdUnitId){
			this.AdUnitId = AdUnitId;
		}

		public void LoadAd(AdRequest Request){
			Loaded = true;
		}

		public bool IsLoaded(){
			return Loaded;
		}

		public void Show(){
			Console.WriteLine("ad: interstitial " + AdUnitId);
			Loaded = false;
			if (AdClosed != null){
				AdClosed(this, EventArgs.Empty);
			}
		}
	}
}
