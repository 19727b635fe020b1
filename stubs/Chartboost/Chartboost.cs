// Stand-in for the Chartboost ad SDK: caches the interstitials it is asked to cache (reported on the next frame) and shows them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public sealed class CBLocation
    {
        public static readonly CBLocation GameScreen = new CBLocation("Game Screen");

        private readonly string name;

        private CBLocation(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public enum CBImpressionError
    {
        Internal,
        InternetUnavailable,
        NoAdFound
    }

    public static class Chartboost
    {
        private static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();
        private static bool failNextCache;

        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
        public static event Action<CBLocation> didDismissInterstitial;
        public static event Action<CBLocation> didCloseInterstitial;
        public static event Action<CBLocation> didClickInterstitial;
        public static event Action<CBLocation> didCacheInterstitial;
        public static event Func<CBLocation, bool> shouldDisplayInterstitial;
        public static event Action<CBLocation> didDisplayInterstitial;

        /// <summary>For tests only: the next interstitial asked to cache fails to load.</summary>
        public static void FailNextCacheForTest()
        {
            failNextCache = true;
        }

        /// <summary>
        /// Caching succeeds one frame later without any network, unless FailNextCacheForTest was
        /// called.
        /// </summary>
        public static void cacheInterstitial(CBLocation location)
        {
            bool fail = failNextCache;
            failNextCache = false;
            EngineLoop.OnNextFrame(() =>
            {
                if (fail)
                {
                    didFailToLoadInterstitial?.Invoke(location, CBImpressionError.NoAdFound);
                    return;
                }
                cached.Add(location);
                didCacheInterstitial?.Invoke(location);
            });
        }

        public static bool hasInterstitial(CBLocation location)
        {
            return cached.Contains(location);
        }

        /// <summary>
        /// Here display and close fire together within this call, and didDismissInterstitial and
        /// didClickInterstitial are never raised, whereas a real interstitial closes only when the
        /// user dismisses it.
        /// </summary>
        public static void showInterstitial(CBLocation location)
        {
            if (!cached.Contains(location) || (shouldDisplayInterstitial != null && !shouldDisplayInterstitial(location)))
                return;
            Debug.Log("Chartboost shows an interstitial at " + location);
            didDisplayInterstitial?.Invoke(location);
            didCloseInterstitial?.Invoke(location);
            cached.Remove(location);
        }

        internal static void Reset()
        {
            cached.Clear();
            failNextCache = false;
            didFailToLoadInterstitial = null;
            didDismissInterstitial = null;
            didCloseInterstitial = null;
            didClickInterstitial = null;
            didCacheInterstitial = null;
            shouldDisplayInterstitial = null;
            didDisplayInterstitial = null;
        }
    }
}
