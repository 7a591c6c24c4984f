// Stand-in for the Google Mobile Ads plugin's small types (the plugin cannot be had here): MobileAds, AdSize,
// AdPosition, Gender, Reward, AdFailedToLoadEventArgs and Mediation.MediationExtras.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{

    /// <summary>
    /// Starts the ads of an app (only logged here)
    /// </summary>
    public static class MobileAds
    {

        public static void Initialize(string appId)
        {
            Debug.Log("MobileAds " + appId + ": initialized");
        }

    }

    /// <summary>
    /// Size of a banner
    /// </summary>
    public class AdSize
    {

        /// <summary>
        /// As wide as the screen, sized by it (width and height 0)
        /// </summary>
        public static readonly AdSize SmartBanner = new AdSize(0, 0);

        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }

        public int Height { get; }

        public override string ToString()
        {
            return Width == 0 ? "SmartBanner" : Width + "x" + Height;
        }

    }

    /// <summary>
    /// Where a banner sits on the screen
    /// </summary>
    public enum AdPosition { Top, Bottom }

    /// <summary>
    /// The user's gender for targeting
    /// </summary>
    public enum Gender { Unknown, Male, Female }

    /// <summary>
    /// What a rewarded video gives
    /// </summary>
    public class Reward : EventArgs
    {

        public string Type { get; set; }

        public double Amount { get; set; }

    }

    /// <summary>
    /// Why an ad failed to load
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {

        public string Message { get; set; }

    }

}

namespace GoogleMobileAds.Api.Mediation
{

    /// <summary>
    /// Settings for a mediation network, made by subclassing
    /// </summary>
    public abstract class MediationExtras
    {
    }

}
