// Stand-ins for the ad services: the AdMob plug-in (admob), Unity Ads (UnityEngine.Advertisements) and
// Heyzap. They serve no ad: an interstitial is ready once it is loaded or fetched (Unity Ads once
// initialised) and not after it is shown; showing or removing an ad prints one line naming it.
using UnityEngine;

namespace admob
{
	public class Admob
	{
		static Admob instance;
		bool interstitialLoaded;

		public static Admob Instance () { return instance ?? (instance = new Admob ()); }

		public void initAdmob (string bannerID, string fullID) { Debug.Log ("admob: init, banner '" + bannerID + "', interstitial '" + fullID + "'"); }
		public void loadInterstitial () { interstitialLoaded = true; }
		public bool isInterstitialReady () { return interstitialLoaded; }

		public void showInterstitial ()
		{
			interstitialLoaded = false;
			Debug.Log ("admob: interstitial shown");
		}

		public void showBannerRelative (AdSize size, int position, int marginY, string instanceName) { Debug.Log ("admob: banner " + instanceName + " shown"); }
		public void showBannerAbsolute (AdSize size, int x, int y, string instanceName) { Debug.Log ("admob: banner " + instanceName + " shown"); }
		public void removeBanner (string instanceName) { Debug.Log ("admob: banner " + instanceName + " removed"); }
		public void removeAllBanner () { Debug.Log ("admob: all banners removed"); }
	}

	public class AdSize
	{
		public static AdSize MediumRectangle = new AdSize (300, 250);

		public AdSize (int width, int height)
		{
		}
	}

	public static class AdPosition
	{
		public const int TOP_RIGHT = 2, BOTTOM_RIGHT = 5;
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static bool ready;

		public static void Initialize (string gameId) { ready = true; }
		public static bool IsReady () { return ready; }

		public static void Show ()
		{
			ready = false;
			Debug.Log ("unity ads: interstitial shown");
		}
	}
}

namespace Heyzap
{
	public static class HeyzapAds
	{
		public static void Start (string publisherId, int options) { }
	}

	public static class HZInterstitialAd
	{
		static bool fetched;

		public static void Fetch () { fetched = true; }
		public static bool IsAvailable () { return fetched; }

		public static void Show ()
		{
			fetched = false;
			Debug.Log ("heyzap: interstitial shown");
		}
	}
}
