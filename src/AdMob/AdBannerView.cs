/*
 * Keeps a single static banner for the whole app: Init stores the unit ID, size and position, and
 * each Show builds a fresh BannerView from them, wires its five library events to this class's
 * AdEvent fields and loads the given request. Show with no argument takes its request from
 * AdRequestBuilder.Build, so builder settings made beforehand apply. Hide destroys the current
 * view, and a later Show creates another. Subscribers reach the events through the lazily created
 * properties at the bottom.
 */
using GoogleMobileAds.Api;

namespace AdMob
{

    /// <summary>
    /// Banner广告视图
    /// </summary>
    public class AdBannerView
    {

        /// <summary>
        /// 广告单元ID
        /// </summary>
        private static string mAdUnitId;

        /// <summary>
        /// 播放大小
        /// </summary>
        private static AdSize mAdSize;

        /// <summary>
        /// 播放位置
        /// </summary>
        private static AdPosition mPosition;

        /// <summary>
        /// 显示View
        /// </summary>
        private static BannerView mView;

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
        /// <param name="size">播放大小</param>
        /// <param name="position">播放位置</param>
        public static void Init(string adUnitId, AdSize size, AdPosition position)
        {
            // Init only records these values and creates no view, so calling it again affects only
            // the banners that later Show calls build.
            mAdUnitId = adUnitId;
            mAdSize = size;
            mPosition = position;
        }

        /// <summary>
        /// 广告展示
        /// </summary>
        public static void Show()
        {
            Show(AdRequestBuilder.Build());
        }

        /// <summary>
        /// 广告展示
        /// </summary>
        /// <param name="adRequest">广告请求</param>
        public static void Show(AdRequest adRequest)
        {
            // At most one banner is kept: a second Show destroys the earlier view before replacing
            // it, so repeated Show calls leave only the newest view in mView.
            if (mView != null) {
                mView.Destroy();
            }

            // The view is built from whatever Init last stored; before any Init call the unit ID
            // field is still null.
            mView = new BannerView(mAdUnitId, mAdSize, mPosition);
            // Each handler forwards sender and arguments to the matching AdEvent only when that
            // field is non-null, which happens once a caller has read the matching property;
            // events raised before anyone reads it are dropped.
            mView.OnAdLoaded += delegate(object sender, System.EventArgs args)
            {
                if (mAdLoadedEvent != null) {
                    mAdLoadedEvent.Invoke(sender, args);
                }
            };
            mView.OnAdFailedToLoad += delegate(object sender, AdFailedToLoadEventArgs args)
            {
                if (mAdLoadFailEvent != null) {
                    mAdLoadFailEvent.Invoke(sender, args);
                }
            };
            mView.OnAdOpening += delegate(object sender, System.EventArgs args)
            {
                if (mAdOpenEvent != null) {
                    mAdOpenEvent.Invoke(sender, args);
                }
            };
            mView.OnAdClosed += delegate(object sender, System.EventArgs args)
            {
                if (mAdCloseEvent != null) {
                    mAdCloseEvent.Invoke(sender, args);
                }
            };
            mView.OnAdLeavingApplication += delegate(object sender, System.EventArgs args)
            {
                if (mAdLeavingApplicationEvent != null) {
                    mAdLeavingApplicationEvent.Invoke(sender, args);
                }
            };

            // Loading starts only after all five handlers are attached, so the loaded or failed
            // outcome of this request reaches the forwarding code.
            mView.LoadAd(adRequest);
        }

        /// <summary>
        /// 广告隐藏
        /// </summary>
        public static void Hide()
        {
            // Destroying and clearing the field means a repeated Hide does nothing, and the next
            // Show creates a new view without a stale one to destroy.
            if (mView != null) {
                mView.Destroy();
                mView = null;
            }
        }
        
        /// <summary>
        /// 广告加载成功事件
        /// </summary>
        public static AdEvent<System.EventArgs> AdLoadedEvent
        {
            get
            {
                // Created on first read and kept afterwards, so listeners added through this
                // property persist across every banner that later Show calls create; the other
                // four properties follow the same pattern.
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
