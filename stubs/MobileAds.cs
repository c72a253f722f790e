// Stand-in for Google Mobile Ads (GoogleMobileAds.Api), the ad service: ads load at once and "showing" one only logs it; a watched rewarded video always grants its reward. Not the add-on's code.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);

        public int Width { get; }
        public int Height { get; }

        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }
    }

    public enum AdPosition
    {
        Top,
        Bottom
    }

    public class BannerView
    {
        readonly string adUnitId;
        readonly AdPosition position;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            // Nothing is fetched or drawn here; the SDK loads the banner over the network and
            // shows it later.
            Debug.Log("Banner ad shown at " + position + " (" + adUnitId + ")");
        }

        public void Destroy()
        {
            Debug.Log("Banner ad destroyed (" + adUnitId + ")");
        }
    }

    /// <summary>What both full-screen ads share: a load readies one ad, and showing it uses it up.</summary>
    public abstract class FullScreenAd
    {
        bool loaded;

        public bool IsLoaded()
        {
            return loaded;
        }

        protected void Load()
        {
            loaded = true;
        }

        /// <summary>Uses up the loaded ad; false when none was loaded.</summary>
        protected bool UseLoaded()
        {
            bool was = loaded;
            loaded = false;
            return was;
        }
    }

    public class InterstitialAd : FullScreenAd
    {
        public event EventHandler<EventArgs> OnAdLoaded;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            Load();
            // Fires at once here; the SDK raises it after an asynchronous fetch.
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void Show()
        {
            if (UseLoaded())
            {
                Debug.Log("Interstitial ad shown");
            }
        }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class RewardBasedVideoAd : FullScreenAd
    {
        static RewardBasedVideoAd instance;

        public static RewardBasedVideoAd Instance => instance ??= new RewardBasedVideoAd();

        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            Load();
        }

        public void Show()
        {
            if (!UseLoaded())
            {
                return;
            }
            Debug.Log("Rewarded video ad shown");
            // Always rewards a fixed amount here; the SDK rewards only a finished view, with the
            // ad unit's values.
            OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
        }
    }
}
