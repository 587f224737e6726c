// Stand-in for the Appodeal ad SDK: ads load at once; no network.
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Common
{
	public interface INonSkippableVideoAdListener
	{
		void onNonSkippableVideoLoaded();
		void onNonSkippableVideoFailedToLoad();
		void onNonSkippableVideoShown();
		void onNonSkippableVideoFinished();
		void onNonSkippableVideoClosed(bool finished);
	}
}

namespace AppodealAds.Unity.Api
{
	public static class Appodeal
	{
		public const int INTERSTITIAL = 1, REWARDED_VIDEO = 2;

		static int auto, cached;
		static INonSkippableVideoAdListener listener;

		public static void initialize(string appKey, int adTypes) => auto |= adTypes;
		public static void disableLocationPermissionCheck() { }
		public static void setNonSkippableVideoCallbacks(INonSkippableVideoAdListener videoListener) => listener = videoListener;
		public static bool isLoaded(int adTypes) => adTypes != 0 && ((auto | cached) & adTypes) == adTypes;
		public static bool canShow(int adTypes) => isLoaded(adTypes);
		public static void cache(int adTypes) => cached |= adTypes;

		public static bool show(int adTypes)
		{
			if (!isLoaded(adTypes)) return false;
			cached &= ~(adTypes & ~auto);
			Console.WriteLine(adTypes == REWARDED_VIDEO ? "Appodeal: rewarded video shown" : "Appodeal: interstitial shown");
			if (adTypes != REWARDED_VIDEO) return true;
			// The rewarded-video callbacks run at once inside show, always as a finished video;
			// the real SDK calls them later, after playback.
			listener?.onNonSkippableVideoShown();
			listener?.onNonSkippableVideoFinished();
			listener?.onNonSkippableVideoClosed(true);
			return true;
		}

		internal static void Reset()
		{
			auto = cached = 0;
			listener = null;
		}
	}
}
