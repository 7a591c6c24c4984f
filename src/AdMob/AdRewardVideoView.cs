/*
 * Wraps the library's shared RewardBasedVideoAd instance, which is never created or destroyed
 * here, so its state is tracked in three flags. Init stores the unit ID and attaches forwarding
 * handlers to the shared instance; Request starts a load unless one is already in progress or
 * finished; Show either loads and marks a pending show, plays a ready video at once, or marks a
 * show for a load still running. Reset, run by Hide, on load failure and when the video starts,
 * clears all flags so the next Show loads again. Init must precede Request and Show, or the loaded
 * handler that sets the flags is missing.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;

namespace AdMob
{

    /// <summary>
    /// 激励视频
    /// </summary>
    public class AdRewardVideoView
    {

        /// <summary>
        /// 广告单元ID
        /// </summary>
        private static string mAdUnitId = null;

        /// <summary>
        /// 是否请求资源
        /// </summary>
        private static bool mIsRequestResources;

        /// <summary>
        /// 广告资源是否已经初始化
        /// </summary>
        private static bool mAdResourceInited;

        /// <summary>
        /// 请求显示
        /// </summary>
        private static bool mRequestShow;

        /// <summary>
        /// 广告加载成功事件
        /// </summary>
        private static AdEvent<System.EventArgs> mAdLoadedEvent;

        /// <summary>
        /// 广告加载失败事件
        /// </summary>
        private static AdEvent<AdFailedToLoadEventArgs> mAdLoadFailEvent;

        /// <summary>
        /// 广告打开事件
        /// </summary>
        private static AdEvent<System.EventArgs> mAdOpenEvent;

        /// <summary>
        /// 广告开始事件
        /// </summary>
        private static AdEvent<System.EventArgs> mAdStartEvent;

        /// <summary>
        /// 广告奖励事件
        /// </summary>
        private static AdEvent<Reward> mAdRewardEvent;

        /// <summary>
        /// 广告关闭事件
        /// </summary>
        private static AdEvent<System.EventArgs> mAdCloseEvent;
        
        /// <summary>
        /// 广告离开应用事件
        /// </summary>
        private static AdEvent<System.EventArgs> mAdLeavingApplicationEvent;
        
        /// <summary>
        /// 广告资源是否已经初始化
        /// </summary>
        public static bool IsAdResourcesInited
        {
            get
            {
                // True only between a successful load and the next Reset, so callers can check
                // whether Show would play a video immediately.
                return mAdResourceInited;
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="adUnitId">广告单元ID</param>
        public static void Init(string adUnitId)
        {
            mAdUnitId = adUnitId;

            // Handlers go on the shared instance here rather than per request; each Init call
            // attaches one more set of them.
            RewardBasedVideoAd.Instance.OnAdLoaded += delegate(object sender, EventArgs args)
            {
                // Marking the resource ready before forwarding lets a loaded-event listener call
                // Show and have the video play at once.
                mAdResourceInited = true;

                if (mAdLoadedEvent != null) {
                    mAdLoadedEvent.Invoke(sender, args);
                }

                // Honours a Show that arrived before the video was ready; after Request alone the
                // flag is false and the video waits for a later Show call.
                if (mRequestShow) {
                    RewardBasedVideoAd.Instance.Show();
                }
            };
            RewardBasedVideoAd.Instance.OnAdFailedToLoad += delegate(object sender, AdFailedToLoadEventArgs args)
            {
                // Reset clears mIsRequestResources, so after a failed load the guard in Request no
                // longer blocks the next Request or Show.
                Reset();

                if (mAdLoadFailEvent != null) {
                    mAdLoadFailEvent.Invoke(sender, args);
                }
            };
            RewardBasedVideoAd.Instance.OnAdOpening += delegate(object sender, EventArgs args)
            {
                if (mAdOpenEvent != null) {
                    mAdOpenEvent.Invoke(sender, args);
                }
            };
            RewardBasedVideoAd.Instance.OnAdStarted += delegate(object sender, EventArgs args)
            {
                // Resetting when playback starts, not when it closes, means the flags are already
                // clear during the video; a Show after this goes through Request and loads a new
                // video.
                Reset();

                if (mAdStartEvent != null) {
                    mAdStartEvent.Invoke(sender, args);
                }
            };
            RewardBasedVideoAd.Instance.OnAdRewarded += delegate(object sender, Reward reward)
            {
                if (mAdRewardEvent != null) {
                    mAdRewardEvent.Invoke(sender, reward);
                }
            };
            RewardBasedVideoAd.Instance.OnAdClosed += delegate(object sender, EventArgs args)
            {
                if (mAdCloseEvent != null) {
                    mAdCloseEvent.Invoke(sender, args);
                }
            };
            RewardBasedVideoAd.Instance.OnAdLeavingApplication += delegate(object sender, EventArgs args)
            {
                if (mAdLeavingApplicationEvent != null) {
                    mAdLeavingApplicationEvent.Invoke(sender, args);
                }
            };
        }

        /// <summary>
        /// 请求
        /// </summary>
        public static void Request()
        {
            Request(AdRequestBuilder.Build());
        }

        /// <summary>
        /// 请求
        /// </summary>
        /// <param name="adRequest">广告请求</param>
        public static void Request(AdRequest adRequest)
        {
            // Guard against overlapping loads: while a load is pending or a loaded video is
            // unused, further Request calls return without touching the shared instance.
            if (mIsRequestResources) {
                return;
            }

            // Set before LoadAd so the guard above already holds if Request is called again while
            // the load runs.
            mIsRequestResources = true;
            RewardBasedVideoAd.Instance.LoadAd(adRequest, mAdUnitId);
        }

        /// <summary>
        /// 展示
        /// </summary>
        public static void Show()
        {
            Show(AdRequestBuilder.Build());
        }

        /// <summary>
        /// 展示
        /// </summary>
        /// <param name="adRequest">广告请求</param>
        public static void Show(AdRequest adRequest)
        {
            Debug.Log("Show");
            // Trace: a first Show sets mRequestShow and then requests, so OnAdLoaded plays the
            // video; Show while loading only sets the flag; Show after loading plays immediately.
            if (!mIsRequestResources) {
                mRequestShow = true;
                Request(adRequest);
            } else {
                if (mAdResourceInited) {
                    Debug.Log("Show-----------------");
                    RewardBasedVideoAd.Instance.Show();
                } else {
                    Debug.Log("Show request-----------------");
                    mRequestShow = true;
                }
            }
        }

        /// <summary>
        /// 隐藏
        /// </summary>
        public static void Hide()
        {
            // Hide makes no call on the shared instance and only clears the flags, so a load still
            // running will set mAdResourceInited when it finishes but no longer shows the video.
            Reset();
        }

        /// <summary>
        /// 重置
        /// </summary>
        private static void Reset()
        {
            mIsRequestResources = false;
            mAdResourceInited = false;
            mRequestShow = false;
        }

        /// <summary>
        /// 广告加载成功事件
        /// </summary>
        public static AdEvent<System.EventArgs> AdLoadedEvent
        {
            get
            {
                // Lazily created on first read; until then the matching handler in Init has
                // nothing to forward to and drops the event. The other six event properties follow
                // the same pattern.
                if (mAdLoadedEvent == null) {
                    mAdLoadedEvent = new AdEvent<System.EventArgs>();
                }
                return mAdLoadedEvent;
            }
        }

        /// <summary>
        /// 广告加载失败事件
        /// </summary>
        public static AdEvent<AdFailedToLoadEventArgs> AdLoadFailEvent
        {
            get
            {
                if (mAdLoadFailEvent == null) {
                    mAdLoadFailEvent = new AdEvent<AdFailedToLoadEventArgs>();
                }
                return mAdLoadFailEvent;
            }
        }

        /// <summary>
        /// 广告打开事件
        /// </summary>
        public static AdEvent<System.EventArgs> AdOpenEvent
        {
            get
            {
                if (mAdOpenEvent == null) {
                    mAdOpenEvent = new AdEvent<System.EventArgs>();
                }
                return mAdOpenEvent;
            }
        }

        /// <summary>
        /// 广告开始事件
        /// </summary>
        public static AdEvent<System.EventArgs> AdStartEvent
        {
            get
            {
                if (mAdStartEvent == null) {
                    mAdStartEvent = new AdEvent<System.EventArgs>();
                }
                return mAdStartEvent;
            }
        }

        /// <summary>
        /// 广告奖励事件
        /// </summary>
        public static AdEvent<Reward> AdRewardEvent
        {
            get
            {
                if (mAdRewardEvent == null) {
                    mAdRewardEvent = new AdEvent<Reward>();
                }
                return mAdRewardEvent;
            }
        }

        /// <summary>
        /// 广告关闭事件
        /// </summary>
        public static AdEvent<System.EventArgs> AdCloseEvent
        {
            get
            {
                if (mAdCloseEvent == null) {
                    mAdCloseEvent = new AdEvent<System.EventArgs>();
                }
                return mAdCloseEvent;
            }
        }

        /// <summary>
        /// 广告离开应用事件
        /// </summary>
        public static AdEvent<System.EventArgs> AdLeavingApplicationEvent
        {
            get
            {
                if (mAdLeavingApplicationEvent == null) {
                    mAdLeavingApplicationEvent = new AdEvent<System.EventArgs>();
                }
                return mAdLeavingApplicationEvent;
            }
        }

    }

}
