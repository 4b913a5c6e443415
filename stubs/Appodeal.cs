// Stands in for the Appodeal ad SDK. The ad service is not rebuilt: every ad type reports loaded,
// and show() reports it shown and calls the listener's shown, finished and closed callbacks.
namespace AppodealAds.Unity.Common
{
	public interface IBannerAdListener { void onBannerShown(); }
	public interface IInterstitialAdListener { void onInterstitialShown(); void onInterstitialClosed(); }
	public interface ISkippableVideoAdListener { void onSkippableVideoShown(); void onSkippableVideoFinished(); void onSkippableVideoClosed(); }
	public interface IRewardedVideoAdListener { void onRewardedVideoShown(); void onRewardedVideoFinished(int amount, string name); void onRewardedVideoClosed(); }
}

namespace AppodealAds.Unity.Api
{
	using AppodealAds.Unity.Common;

	public static class Appodeal
	{
		public const int INTERSTITIAL = 1, SKIPPABLE_VIDEO = 2, REWARDED_VIDEO = 4, BANNER = 8, BANNER_BOTTOM = 16;
		static IBannerAdListener banner;
		static IInterstitialAdListener interstitial;
		static ISkippableVideoAdListener skippable;
		static IRewardedVideoAdListener rewarded;

		public static void setTesting(bool testing) {}
		public static void disableNetwork(string network) {}
		public static void confirm(int adTypes) {}
		public static void initialize(string appKey, int adTypes) {}
		public static void hide(int adTypes) {}
		public static void setBannerCallbacks(IBannerAdListener l) { banner = l; }
		public static void setInterstitialCallbacks(IInterstitialAdListener l) { interstitial = l; }
		public static void setSkippableVideoCallbacks(ISkippableVideoAdListener l) { skippable = l; }
		public static void setRewardedVideoCallbacks(IRewardedVideoAdListener l) { rewarded = l; }
		public static bool isLoaded(int adTypes) { return true; }

		/// <summary>
		/// Every callback runs at once, before show returns, whereas the SDK reports them later, as
		/// the ad is displayed and closed.
		/// </summary>
		public static bool show(int adTypes)
		{
			if ((adTypes & INTERSTITIAL) != 0) {
				interstitial.onInterstitialShown();
				interstitial.onInterstitialClosed();
			} else if ((adTypes & SKIPPABLE_VIDEO) != 0) {
				skippable.onSkippableVideoShown();
				skippable.onSkippableVideoFinished();
				skippable.onSkippableVideoClosed();
			} else if ((adTypes & REWARDED_VIDEO) != 0) {
				rewarded.onRewardedVideoShown();
				rewarded.onRewardedVideoFinished(1, "Reward");
				rewarded.onRewardedVideoClosed();
			} else
				banner.onBannerShown();
			return true;
		}
	}
}
