// Stand-in for the Unity Ads plug-in: no ad service here; Show prints what it would show.
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static string gameId;

		public static void Initialize(string id)
		{
			gameId = id;
			Debug.Log("[Unity Ads] init " + gameId);
		}

		public static bool IsReady() { return gameId != null; }

		public static void Show() { Debug.Log("[Unity Ads] video shown"); }
	}
}
