// Stand-in for Google Mobile Ads' banner (GoogleMobileAds.Api): no ad network here; the banner's
// state is printed as the device would show it (`ads: banner loaded|shown|hidden|destroyed|failed to load`).
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Bottom }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		readonly string adUnitId;
		bool loaded, shown;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<EventArgs> OnAdFailedToLoad;

		public BannerView(string adUnitId, AdSize size, AdPosition position) { this.adUnitId = adUnitId; }

		/// <summary>A banner with an ad unit id loads and shows itself; without one the load fails.</summary>
		public void LoadAd(AdRequest request)
		{
			if (string.IsNullOrEmpty(adUnitId))
			{
				Engine.Out("ads: banner failed to load");
				OnAdFailedToLoad?.Invoke(this, EventArgs.Empty);
				return;
			}
			loaded = shown = true;
			Engine.Out("ads: banner loaded");
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public void Show() { Set(true); }
		public void Hide() { Set(false); }

		void Set(bool show)
		{
			if (!loaded || show == shown) return;
			shown = show;
			Engine.Out(show ? "ads: banner shown" : "ads: banner hidden");
		}

		public void Destroy()
		{
			if (loaded) Engine.Out("ads: banner destroyed");
			loaded = false;
		}
	}
}
