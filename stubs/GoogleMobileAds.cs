// Stand-in for Google Mobile Ads: no ad network is reached; an ad that shows or is released prints one line.
using System;

namespace GoogleMobileAds.Api
{
	public enum AdSize { SmartBanner }

	public enum AdPosition { Bottom }

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public class BannerView
	{
		AdPosition position;

		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
			this.position = position;
		}

		public void LoadAd(AdRequest request) => Console.WriteLine("Banner ad shows at the " + position);
		public void Destroy() => Console.WriteLine("Banner ad removed");
	}

	public class InterstitialAd
	{
		bool loaded;

		public InterstitialAd(string adUnitId)
		{
		}

		public void LoadAd(AdRequest request) => loaded = true;
		public bool IsLoaded() => loaded;
		public void Destroy() => Console.WriteLine("Interstitial ad released");

		public void Show()
		{
			loaded = false;
			Console.WriteLine("Interstitial ad shows");
		}
	}
}
