/*
 * Sets up every ad wrapper once at start and exposes public methods that show or hide each kind of
 * ad.
 */
using AdMob;
using GoogleMobileAds.Api;
using UnityEngine;

public class TestAd : MonoBehaviour
{

    void Start()
    {
        
        // Builder settings are added before any Show, so every request built by the parameterless
        // Show calls includes this test device and keyword.
        AdRequestBuilder.AddTestDevice("SIMULATOR");
        AdRequestBuilder.AddKeyWord("game");
        
        // The app is initialized before the ad units are configured; the reward video Init also
        // attaches its handlers, so it must run before ShowRewardVideo.
        AdInitializer.Init("ca-app-pub-3940256099942544~3347511713");
        AdBannerView.Init("ca-app-pub-3940256099942544/6300978111", AdSize.SmartBanner, AdPosition.Top);
        AdNativeExpressView.Init("ca-app-pub-3940256099942544/1072772517", new AdSize(320, 150), AdPosition.Top);
        AdInterstitialView.Init("ca-app-pub-3940256099942544/1033173712");
        AdRewardVideoView.Init("ca-app-pub-3940256099942544/5224354917");
    }

    public void ShowBanner()
    {
        AdBannerView.Show();
    }

    public void HideBanner()
    {
        AdBannerView.Hide();
    }

    public void ShowNativeExpress()
    {
        AdNativeExpressView.Show();
    }

    public void HideNativeExpress()
    {
        AdNativeExpressView.Hide();
    }

    public void ShowInterstitial()
    {
        AdInterstitialView.Show();
    }

    public void HideInterstitial()
    {
        AdInterstitialView.Hide();
    }

    public void ShowRewardVideo()
    {
        AdRewardVideoView.Show();
    }

}
