/*
 * Stand-ins for the four ad networks' plug-ins (Unity Ads, Chartboost, Vungle, AdMob): no ad is
 * fetched or shown, each prints what it would show. HasVideo says whether a network has a video to
 * give (on by default), and completion callbacks arrive on a later frame.
 */
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool HasVideo;
        public static ShowResult Result;
        static bool initialized;

        internal static void Reset() => (HasVideo, Result, initialized) = (true, ShowResult.Finished, false);
        public static void Initialize(string gameId) => initialized = true;
        public static bool IsReady(string placementId) => initialized && HasVideo;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            var result = Result;
            Debug.Log("Unity Ads shows a video: " + result);
            Engine.Schedule(null, 0, () => showOptions.resultCallback(result));
        }
    }
}

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation();
    }

    public enum CBImpressionError { }

    public static class Chartboost
    {
        public static bool HasVideo;
        static bool cached;
        public static event Action<CBLocation, int> didCompleteRewardedVideo;
#pragma warning disable CS0067
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInPlay;
#pragma warning restore CS0067

        internal static void Reset()
        {
            (HasVideo, cached) = (true, false);
            didCompleteRewardedVideo = null;
        }

        public static void cacheRewardedVideo(CBLocation location) => cached = HasVideo;
        public static bool hasRewardedVideo(CBLocation location) => cached && HasVideo;

        public static void showRewardedVideo(CBLocation location)
        {
            cached = false;
            Debug.Log("Chartboost shows a video");
            Engine.Schedule(null, 0, () => didCompleteRewardedVideo?.Invoke(location, 10));
        }
    }
}

public class AdFinishedEventArgs
{
    public bool IsCompletedView;
}

public static class Vungle
{
    public static bool HasVideo;
    public static event Action<AdFinishedEventArgs> onAdFinishedEvent;

    internal static void Reset() => (HasVideo, onAdFinishedEvent) = (true, null);
    /// <summary>
    /// In this stub init ignores its three ids and does nothing, while the Vungle plug-in starts
    /// its SDK with them.
    /// </summary>
    public static void init(string androidAppId, string iosAppId, string windowsAppId) { }

    public static void playAd(bool incentivized, string user, int orientation)
    {
        var args = new AdFinishedEventArgs { IsCompletedView = HasVideo };
        Debug.Log(HasVideo ? "Vungle shows a video" : "Vungle has no video");
        Engine.Schedule(null, 0, () => onAdFinishedEvent?.Invoke(args));
    }
}

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class Reward : EventArgs { }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class RewardBasedVideoAd
    {
        public static bool HasVideo;
        public static RewardBasedVideoAd Instance { get; private set; }
        bool loaded;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        internal static void Reset() => (HasVideo, Instance) = (true, new RewardBasedVideoAd());

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = HasVideo;
            if (!loaded)
                Engine.Schedule(null, 0, () => OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs()));
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            loaded = false;
            Debug.Log("AdMob shows a video");
            Engine.Schedule(null, 0, () =>
            {
                OnAdRewarded?.Invoke(this, new Reward());
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }
    }
}
