using GoogleMobileAds.Api;

namespace AdMob
{
    /// <summary>
    /// 广告启动
    /// </summary>
    public class AdInitializer
    {

        /// <summary>
        /// 广告启动
        /// </summary>
        /// <param name="appId">广告应用应用ID</param>
        public static void Init(string appId)
        {
            // Called once from TestAd.Start, ahead of every view's Init.
            MobileAds.Initialize(appId);
        }

    }

}
