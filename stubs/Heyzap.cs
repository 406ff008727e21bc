// Stand-in for the Heyzap ads plug-in: no ad service here; each ad is ready once fetched (the
// interstitial once the SDK started) and prints what it would show.
using UnityEngine;

namespace Heyzap
{
	public static class HeyzapAds
	{
		internal static bool started;

		public static void Start(string publisherId, int flags)
		{
			started = true;
			Debug.Log("[Heyzap] start " + publisherId);
		}
	}

	public static class HZVideoAd
	{
		public static void Fetch() { }
	}

	public static class HZIncentivizedAd
	{
		static bool fetched;

		public static void Fetch() { fetched = HeyzapAds.started; }

		public static void Show()
		{
			if (!fetched) return;
			fetched = false;
			Debug.Log("[Heyzap] rewarded video shown");
		}
	}

	public static class HZInterstitialAd
	{
		public static bool IsAvailable() { return HeyzapAds.started; }

		public static void Show() { Debug.Log("[Heyzap] interstitial shown"); }
	}
}
