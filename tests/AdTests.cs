/*
 * Drives the ad scene through Host command strings and checks what the ad views log, plus the
 * AdRequest that AdRequestBuilder builds. Run redirects Console.Out around the commands, so each
 * test sees the log lines and results those commands produced, in order. The scene is started once
 * per process, and the views, their listeners and the builder are static, so state left by one
 * test is seen by the next. For that reason the interstitial test ends by hiding its ad, and the
 * failure test puts the test unit id back before it ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AdMob;
using Example;
using GoogleMobileAds.Api;
using GoogleMobileAds.Api.Mediation;
using Xunit;

namespace Tests
{
    /// <summary>
    /// TestAd and the AdMob views over the ad stand-in, as the scene's buttons drive them.
    /// </summary>
    public class AdTests
    {
        /// <summary>
        /// Empty subclass, so the build test has its own instance to look for in
        /// request.MediationExtras.
        /// </summary>
        private class TestExtras : MediationExtras { }

        /// <summary>
        /// Static, so every AdTests instance shares it: xUnit builds a new instance per test, and
        /// only the first one starts the "ads" scene.
        /// </summary>
        private static bool mStarted;

        public AdTests()
        {
            if (!mStarted)
            {
                mStarted = true;
                Host.Start("ads");
            }
        }

        /// <summary>Runs the commands and returns what was written meanwhile.</summary>
        private static string Run(params string[] commands)
        {
            StringWriter log = new StringWriter();
            TextWriter output = Console.Out;
            // Swapped for the StringWriter so the views' Console lines land in the result; the
            // finally block puts the old writer back even when a command throws.
            Console.SetOut(log);
            try
            {
                foreach (string command in commands)
                {
                    // Whatever Host.Execute returns goes into the same log, next to the lines the
                    // command printed.
                    log.Write(Host.Execute(command));
                }
            }
            finally
            {
                Console.SetOut(output);
            }
            return log.ToString();
        }

        [Theory]
        [InlineData("Banner", "6300978111")]
        [InlineData("NativeExpress", "1072772517")]
        public void ViewIsLoadedWithTheBuildersSettingsAndDestroyedOnHide(string view, string unit)
        {
            string shown = Run("send TestAd Show" + view, "wait 0.1");
            string hidden = Run("send TestAd Hide" + view);

            // There is no (?s) here, so the unit id, "load", the keyword "game" and the test
            // device "SIMULATOR" must all be on one log line.
            Assert.Matches(unit + ".*load.*game.*SIMULATOR", shown);
            Assert.Matches(unit + ".*loaded", shown);
            Assert.Matches(unit + ".*destroyed", hidden);
        }

        [Fact]
        public void InterstitialIsShownOnceLoadedWhetherShowCameBeforeOrAfterTheLoad()
        {
            // Show comes before any load: nothing loads at once, and the wait after it loads the
            // interstitial and then opens it.
            string before = Run("send TestAd ShowInterstitial");
            string loaded = Run("wait 0.1");
            string hidden = Run("send TestAd HideInterstitial");
            AdInterstitialView.Request();
            // A request with no Show pending loads the ad without opening it; the next Show opens
            // the loaded ad at once.
            string requested = Run("wait 0.1");
            string after = Run("send TestAd ShowInterstitial");
            AdInterstitialView.Request();
            // A Show right after a new request logs no show; the wait that follows loads and opens
            // the ad, so a Show during a load takes effect when the load ends.
            string again = Run("send TestAd ShowInterstitial");
            string reloaded = Run("wait 0.1");
            Run("send TestAd HideInterstitial");

            Assert.DoesNotContain("loaded", before);
            Assert.Matches("(?s)1033173712.*loaded.*opened", loaded);
            Assert.Contains("destroyed", hidden);
            Assert.DoesNotContain("opened", requested);
            Assert.Contains("opened", after);
            Assert.DoesNotContain("show", again);
            Assert.Matches("(?s)loaded.*opened", reloaded);
        }

        [Fact]
        public void RewardVideoIsLoadedPlayedAndRewarded()
        {
            bool initedOnLoad = false;
            List<Reward> rewards = new List<Reward>();
            // Reads IsAdResourcesInited while the load event runs; the test expects true then, and
            // false once the video has closed.
            AdRewardVideoView.AdLoadedEvent.AddListener((sender, args) => initedOnLoad = AdRewardVideoView.IsAdResourcesInited);
            AdRewardVideoView.AdRewardEvent.AddListener((sender, reward) => rewards.Add(reward));

            string played = Run("send TestAd ShowRewardVideo", "wait 0.1");

            Assert.Matches("(?s)5224354917.*loaded.*opened.*rewarded.*closed", played);
            Assert.True(initedOnLoad);
            Assert.Single(rewards);
            Assert.False(AdRewardVideoView.IsAdResourcesInited);
        }

        [Fact]
        public void LoadAndFailureListenersHearTheirEvents()
        {
            int loads = 0;
            string failure = null;
            AdBannerView.AdLoadedEvent.AddListener((sender, args) => loads++);
            AdInterstitialView.AdLoadFailEvent.AddListener((sender, args) => failure = args.Message);

            Run("send TestAd ShowBanner", "wait 0.1", "send TestAd HideBanner");
            // An empty unit id makes the next interstitial load fail and raise AdLoadFailEvent;
            // the Init after it puts the test unit id back for later tests.
            AdInterstitialView.Init(string.Empty);
            Run("send TestAd ShowInterstitial", "wait 0.1");
            AdInterstitialView.Init("ca-app-pub-3940256099942544/1033173712");

            // Exactly one banner load is heard, from the single ShowBanner above.
            Assert.Equal(1, loads);
            Assert.NotNull(failure);
        }

        [Fact]
        public void BuildHandsEverySettingToTheRequest()
        {
            DateTime birthday = new DateTime(2000, 1, 2);
            TestExtras extras = new TestExtras();
            AdRequestBuilder.SetGender(Gender.Female);
            AdRequestBuilder.SetBirthday(birthday);
            AdRequestBuilder.TagForChildDirectedTreatment(true);
            AdRequestBuilder.AddExtra("color_bg", "FFFFFF");
            AdRequestBuilder.AddMediationExtras(extras);

            AdRequest request = AdRequestBuilder.Build();

            // Build also carries SIMULATOR and game, which this test does not set itself.
            Assert.Contains("SIMULATOR", request.TestDevices);
            Assert.Contains("game", request.Keywords);
            Assert.Equal(Gender.Female, request.Gender);
            Assert.Equal(birthday, request.Birthday);
            Assert.Equal(true, request.TagForChildDirectedTreatment);
            Assert.Equal("FFFFFF", request.Extras["color_bg"]);
            Assert.Contains(extras, request.MediationExtras);
        }
    }
}
