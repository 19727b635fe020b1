// Stand-in for the Appodeal ad SDK: every ad asked for is shown at once, and its callbacks come on the next frame.
using AppodealAds.Unity.Common;
using UnityEngine;

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int INTERSTITIAL = 1;
        public const int REWARDED_VIDEO = 2;

        private static IInterstitialAdListener interstitialListener;
        private static IRewardedVideoAdListener rewardedVideoListener;

        public static void disableLocationPermissionCheck()
        {
        }

        public static void initialize(string appKey, int adTypes)
        {
        }

        public static void setAutoCache(int adTypes, bool autoCache)
        {
        }

        public static void setInterstitialCallbacks(IInterstitialAdListener listener)
        {
            interstitialListener = listener;
        }

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener)
        {
            rewardedVideoListener = listener;
        }

        /// <summary>
        /// Unlike the real SDK, which shows an ad only when one is loaded and returns false
        /// otherwise, this always returns true and fires the listener's callbacks one frame later,
        /// with a fixed reward of 1 named reward.
        /// </summary>
        public static bool show(int adTypes)
        {
            Debug.Log("Appodeal shows " + (adTypes == REWARDED_VIDEO ? "a rewarded video" : "an interstitial"));
            if (adTypes == REWARDED_VIDEO && rewardedVideoListener != null)
            {
                var listener = rewardedVideoListener;
                EngineLoop.OnNextFrame(() =>
                {
                    listener.onRewardedVideoShown();
                    listener.onRewardedVideoFinished(1, "reward");
                    listener.onRewardedVideoClosed();
                });
            }
            else if (adTypes == INTERSTITIAL && interstitialListener != null)
            {
                var listener = interstitialListener;
                EngineLoop.OnNextFrame(() =>
                {
                    listener.onInterstitialShown();
                    listener.onInterstitialClosed();
                });
            }
            return true;
        }

        internal static void Reset()
        {
            interstitialListener = null;
            rewardedVideoListener = null;
        }
    }
}

namespace AppodealAds.Unity.Common
{
    public interface IInterstitialAdListener
    {
        void onInterstitialLoaded();
        void onInterstitialFailedToLoad();
        void onInterstitialShown();
        void onInterstitialClosed();
        void onInterstitialClicked();
    }

    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded();
        void onRewardedVideoFailedToLoad();
        void onRewardedVideoShown();
        void onRewardedVideoFinished(int amount, string name);
        void onRewardedVideoClosed();
    }
}
