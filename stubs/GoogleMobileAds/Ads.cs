// Stand-in for the Google Mobile Ads plugin's BannerView, NativeExpressAdView, InterstitialAd and
// RewardBasedVideoAd (the plugin cannot be had here): no ad network; a load answers on a later frame, loaded
// unless the ad unit id is empty, and every step is written with Debug.Log.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{

    /// <summary>
    /// What the ads share: the ad unit, loading, opening, destroying and their events
    /// </summary>
    public abstract class AdBase
    {

        protected string mAdUnitId;
        private string mPlace;
        private bool mLoaded;
        private bool mDestroyed;

        internal AdBase(string adUnitId, string place)
        {
            mAdUnitId = adUnitId;
            mPlace = place;
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        /// <summary>
        /// Never raised: no one clicks an ad here
        /// </summary>
        public event EventHandler<EventArgs> OnAdLeavingApplication { add { } remove { } }

        /// <summary>
        /// Loads an ad; the answer comes on a later frame
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            Log("load (keywords: " + string.Join(", ", request.Keywords) + "; test devices: " + string.Join(", ", request.TestDevices) + ")");
            string adUnitId = mAdUnitId;
            AdRunner.Later(() =>
            {
                if (mDestroyed)
                {
                    return;
                }
                if (string.IsNullOrEmpty(adUnitId))
                {
                    AdFailedToLoadEventArgs args = new AdFailedToLoadEventArgs { Message = "No ad unit id" };
                    Log("failed to load: " + args.Message);
                    OnAdFailedToLoad?.Invoke(this, args);
                }
                else
                {
                    mLoaded = true;
                    Log(mPlace == null ? "loaded" : "loaded (" + mPlace + ")");
                    OnAdLoaded?.Invoke(this, EventArgs.Empty);
                }
            });
        }

        /// <summary>
        /// Removes the ad for good, raising no event
        /// </summary>
        public void Destroy()
        {
            mDestroyed = true;
            mLoaded = false;
            Log("destroyed");
        }

        /// <summary>
        /// Opens a loaded ad, which is then used up; false when none is loaded
        /// </summary>
        protected bool Open()
        {
            if (!mLoaded)
            {
                Log("show: not loaded");
                return false;
            }
            mLoaded = false;
            Log("opened");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            return true;
        }

        protected void Close()
        {
            Log("closed");
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        protected void Log(string step)
        {
            Debug.Log(GetType().Name + " " + (string.IsNullOrEmpty(mAdUnitId) ? "(no ad unit)" : mAdUnitId) + ": " + step);
        }

    }

    /// <summary>
    /// A banner, shown where it was placed once loaded
    /// </summary>
    public class BannerView : AdBase
    {

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base(adUnitId, adSize + " at " + position)
        {
        }

    }

    /// <summary>
    /// A native express ad, shown where it was placed once loaded
    /// </summary>
    public class NativeExpressAdView : AdBase
    {

        public NativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position) : base(adUnitId, adSize + " at " + position)
        {
        }

    }

    /// <summary>
    /// A full-screen ad; once shown it stays open until destroyed
    /// </summary>
    public class InterstitialAd : AdBase
    {

        public InterstitialAd(string adUnitId) : base(adUnitId, null)
        {
        }

        public void Show()
        {
            Open();
        }

    }

    /// <summary>
    /// The one rewarded video; showing it plays it through and gives 10 coins
    /// </summary>
    public class RewardBasedVideoAd : AdBase
    {

        private RewardBasedVideoAd() : base(null, null)
        {
        }

        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            mAdUnitId = adUnitId;
            LoadAd(request);
        }

        public void Show()
        {
            if (Open())
            {
                Log("started");
                OnAdStarted?.Invoke(this, EventArgs.Empty);
                Reward reward = new Reward { Type = "coins", Amount = 10 };
                Log("rewarded " + reward.Amount + " " + reward.Type);
                OnAdRewarded?.Invoke(this, reward);
                Close();
            }
        }

    }

    /// <summary>
    /// Hidden behaviour that gives the answers queued in an earlier frame
    /// </summary>
    internal class AdRunner : MonoBehaviour
    {

        private static AdRunner mRunner;
        private static List<(long frame, Action answer)> mAnswers = new List<(long, Action)>();

        internal static void Later(Action answer)
        {
            if (mRunner == null)
            {
                mRunner = new GameObject("[GoogleMobileAds]").AddComponent<AdRunner>();
            }
            mAnswers.Add((EngineLoop.mFrame, answer));
        }

        private void Update()
        {
            Predicate<(long frame, Action answer)> due = queued => queued.frame != EngineLoop.mFrame;
            List<(long frame, Action answer)> answers = mAnswers.FindAll(due);
            mAnswers.RemoveAll(due);
            foreach ((long frame, Action answer) queued in answers)
            {
                queued.answer();
            }
        }

    }

}
