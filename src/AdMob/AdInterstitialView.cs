/*
 * Manages one static interstitial ad that is loaded first and shown later. Request destroys any
 * earlier ad, creates a new one for the stored unit ID, hooks its events and starts loading; Show
 * either shows a loaded ad at once or sets mRequestShow so the load callback shows it on arrival,
 * requesting first if no ad exists. Hide, which the close and load-failure handlers also call,
 * destroys the ad and clears both flags, so each closed ad must be requested again. Handlers
 * forward only to events whose property a caller has already read.
 */
using GoogleMobileAds.Api;
using System;

namespace AdMob
{

    /// <summary>
    /// 全屏广告
    /// </summary>
    public class AdInterstitialView
    {

        /// <summary>
        /// 广告单元ID
        /// </summary>
        private static string mAdUnitId = null;

        /// <summary>
        /// 插屏广告
        /// </summary>
        private static InterstitialAd mInterstitialAd;

        /// <summary>
        /// 是否已经加载成功
        /// </summary>
        private static bool mLoaded;

        /// <summary>
        /// 是否请求展示广告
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
        /// 广告关闭事件
        /// </summary>
        private static AdEvent<System.EventArgs> mAdCloseEvent;

        /// <summary>
        /// 广告离开应用事件
        /// </summary>
        private static AdEvent<System.EventArgs> mAdLeavingApplicationEvent;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="adUnitId">广告单元ID</param>
        public static void Init(string adUnitId)
        {
            // Only the unit ID is stored here; the ad object is created by Request, which reads
            // this value each time it runs.
            mAdUnitId = adUnitId;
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
            // Each Request discards the earlier ad, destroying it and clearing its loaded flag before
            // a new one is created with its own handlers.
            if (mInterstitialAd != null) {
                mInterstitialAd.Destroy();
            }
            // mLoaded now describes the ad created below; mRequestShow is left untouched, so a
            // show that was pending carries over to the new ad.
            mLoaded = false;

            mInterstitialAd = new InterstitialAd(mAdUnitId);
            mInterstitialAd.OnAdLoaded += delegate(object sender, EventArgs args)
            {
                // The flag is set before forwarding, so a loaded-event listener that calls Show
                // finds mLoaded true and the ad is shown at once.
                mLoaded = true;

                if (mAdLoadedEvent != null) {
                    mAdLoadedEvent.Invoke(sender, args);
                }

                // This is the deferred half of Show: if Show came while nothing was loaded, the ad
                // appears as soon as it arrives; after Request alone the flag is false and the ad
                // waits for a later Show.
                if (mRequestShow) {
                    mInterstitialAd.Show();
                }
            };
            mInterstitialAd.OnAdFailedToLoad += delegate(object sender, AdFailedToLoadEventArgs args)
            {
                // Hide runs before the failure is forwarded, so by the time listeners hear of it
                // the ad is destroyed and both flags are false; a listener that calls Show then
                // starts a fresh Request.
                Hide();

                if (mAdLoadFailEvent != null) {
                    mAdLoadFailEvent.Invoke(sender, args);
                }
            };
            mInterstitialAd.OnAdOpening += delegate(object sender, EventArgs args)
            {
                if (mAdOpenEvent != null) {
                    mAdOpenEvent.Invoke(sender, args);
                }
            };
            mInterstitialAd.OnAdClosed += delegate(object sender, EventArgs args)
            {
                // Closing discards the used ad the same way, so the next Show goes through the
                // mInterstitialAd == null branch and loads a new one.
                Hide();

                if (mAdCloseEvent != null) {
                    mAdCloseEvent.Invoke(sender, args);
                }
            };
            mInterstitialAd.OnAdLeavingApplication += delegate(object sender, EventArgs args)
            {
                if (mAdLeavingApplicationEvent != null) {
                    mAdLeavingApplicationEvent.Invoke(sender, args);
                }
            };

            mInterstitialAd.LoadAd(adRequest);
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
            // Trace: a first Show with nothing requested calls Request and then sets mRequestShow,
            // so OnAdLoaded shows it; Show after Request but before loading sets only the flag;
            // Show after loading shows at once.
            if (mInterstitialAd == null) {
                Request(adRequest);
                mRequestShow = true;
            } else {
                if (mLoaded) {
                    mInterstitialAd.Show();
                } else {
                    mRequestShow = true;
                }
            }
        }

        /// <summary>
        /// 隐藏
        /// </summary>
        public static void Hide()
        {
            if (mInterstitialAd != null) {
                mInterstitialAd.Destroy();
                mInterstitialAd = null;
            }

            // Both flags are cleared even when no ad exists, which cancels a show that was waiting
            // for a load.
            mRequestShow = false;
            mLoaded = false;
        }

        /// <summary>
        /// 广告加载成功事件
        /// </summary>
        public static AdEvent<System.EventArgs> AdLoadedEvent
        {
            get
            {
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
