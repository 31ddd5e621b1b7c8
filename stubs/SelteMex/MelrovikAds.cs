// Stand-in for the ad SDK: each call the scripts make writes one line naming it, and nothing more.
using UnityEngine;

namespace SelteMex {

	public static class MelrovikAds {
		static void Log(string call, object arg) {
			Debug.Log("ads: " + call + (arg == null ? "" : " " + arg));
		}

		public static void logScreen(string screen) { Log("logScreen", screen); }
		public static void getInterestitial(string placement) { Log("getInterestitial", placement); }
		public static void getExitAd(string placement) { Log("getExitAd", placement); }
		public static void destroyBanners() { Log("destroyBanners", null); }
		public static void init(string data) { Log("init", data ?? "null"); }
		public static void onApplicationPause(bool pause) { Log("onApplicationPause", pause); }
		public static void onApplicationResume() { Log("onApplicationResume", null); }
		public static void onApplicationQuit() { Log("onApplicationQuit", null); }
	}

	// Stand-in for the ad SDK's network callback base.
	public abstract class PELDERIXNetworkHandlerDelegate : MonoBehaviour {
		public abstract void NetworkCallSuccess(string data);
		public abstract void NetworkCallFailure(string errorMsg);
	}
}
