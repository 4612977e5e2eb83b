// Stand-in for the Unity Ads service (UnityEngine.Advertisements), a plain ad stand-in: Initialize
// makes the "rewardedVideo" placement ready, and Show plays it to the end at once.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        // Set by Initialize; a test may clear it to have no video ready.
        public static bool isInitialized { get; set; }

        public static void Initialize(string gameId) => isInitialized = true;
        public static bool IsReady(string placementId) => isInitialized && placementId == "rewardedVideo";

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Unity Ads: " + placementId + " shown");
            options.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
