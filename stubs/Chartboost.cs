// Stand-in for the Chartboost ad SDK, a plain ad stand-in: caching succeeds at once, and showing an
// interstitial displays it and closes it at once.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public enum CBLocation { Default, HomeScreen }
    public enum CBImpressionError { Internal, NoAdFound }

    public static class Chartboost
    {
        static HashSet<CBLocation> interstitials = new HashSet<CBLocation>(), videos = new HashSet<CBLocation>();

        /// <summary>
        /// No method here raises either failure event, so loading never fails, unlike the SDK,
        /// which reports errors such as NoAdFound.
        /// </summary>
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial, didFailToLoadRewardedVideo;
        public static event Action<CBLocation> didDismissInterstitial, didCloseInterstitial, didClickInterstitial, didCacheInterstitial, didDisplayInterstitial;
        public static event Action<CBLocation> didDismissRewardedVideo, didCloseRewardedVideo, didClickRewardedVideo, didCacheRewardedVideo, didDisplayRewardedVideo;
        public static event Func<CBLocation, bool> shouldDisplayRewardedVideo;
        public static event Action<CBLocation, int> didCompleteRewardedVideo;

        public static bool hasInterstitial(CBLocation location) => interstitials.Contains(location);

        public static void cacheInterstitial(CBLocation location)
        {
            interstitials.Add(location);
            didCacheInterstitial?.Invoke(location);
        }

        public static void cacheRewardedVideo(CBLocation location)
        {
            videos.Add(location);
            didCacheRewardedVideo?.Invoke(location);
        }

        public static void showInterstitial(CBLocation location)
        {
            interstitials.Remove(location);
            didDisplayInterstitial?.Invoke(location);
            didCloseInterstitial?.Invoke(location);
        }
    }
}
