using GoogleMobileAds.Api;

namespace AdMob
{

    /// <summary>
    /// 原生广告视图
    /// </summary>
    public class AdNativeExpressView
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
        private static NativeExpressAdView mView;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="adUnitId">广告单元ID</param>
        /// <param name="size">播放大小</param>
        /// <param name="position">播放位置</param>
        public static void Init(string adUnitId, AdSize size, AdPosition position)
        {
            // Only stores the settings, like AdBannerView; nothing loads until Show.
            mAdUnitId = adUnitId;
            mAdSize = size;
            mPosition = position;
        }

        /// <summary>
        /// 广告展示
        /// </summary>
        public static void Show()
        {
            // Each Show replaces the previous view with a new one and loads it.
            Hide();
            mView = new NativeExpressAdView(mAdUnitId, mAdSize, mPosition);
            mView.LoadAd(AdRequestBuilder.Build());
        }

        /// <summary>
        /// 广告隐藏
        /// </summary>
        public static void Hide()
        {
            if (mView != null) {
                mView.Destroy();
                mView = null;
            }
        }

    }

}
