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

        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
        public static event Action<CBLocation> didDismissInterstitial;
        public static event Action<CBLocation> didCloseInterstitial;
        public static event Action<CBLocation> didClickInterstitial;
        public static event Action<CBLocation> didCacheInterstitial;
        public static event Func<CBLocation, bool> shouldDisplayInterstitial;
        public static event Action<CBLocation> didDisplayInterstitial;

        public static void cacheInterstitial(CBLocation location)
        {
            EngineLoop.OnNextFrame(() =>
            {
                cached.Add(location);
                didCacheInterstitial?.Invoke(location);
            });
        }

        public static bool hasInterstitial(CBLocation location)
        {
            return cached.Contains(location);
        }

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
