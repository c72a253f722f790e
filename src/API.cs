/*
 * Shows Google Mobile Ads interstitials and rewarded videos. The interstitial is skipped while the
 * RemoveAds preference is 1. The rewarded callback is held in a static field and cleared as it
 * fires, so each call pays out at most once.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Ads: the full-screen interstitial and the rewarded video. Removing ads is kept in PlayerPrefs
/// under "RemoveAds".
/// </summary>
public static class API
{
    static InterstitialAd interstitial;
    static Action onRewarded;

    public static bool IsRemoveAds
    {
        get { return PlayerPrefs.GetInt("RemoveAds", 0) == 1; }
        set { PlayerPrefs.SetInt("RemoveAds", value ? 1 : 0); }
    }

    public static void ShowFull()
    {
        if (IsRemoveAds)
        {
            return;
        }
        if (interstitial == null)
        {
            // Created once and reused; a new load is requested only when no ad is ready.
            interstitial = new InterstitialAd("YOUR_INTERSTITIAL_AD_UNIT_ID");
        }
        if (!interstitial.IsLoaded())
        {
            interstitial.LoadAd(new AdRequest.Builder().Build());
        }
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }

    // reward chi duoc tra khi xem xong video
    public static void ShowAdmobVideo(Action onReward)
    {
        onRewarded = onReward;
        RewardBasedVideoAd video = RewardBasedVideoAd.Instance;
        // Removing the handler before adding it keeps exactly one handler on the shared instance,
        // however often this is called.
        video.OnAdRewarded -= HandleRewarded;
        video.OnAdRewarded += HandleRewarded;
        video.LoadAd(new AdRequest.Builder().Build(), "YOUR_REWARDED_AD_UNIT_ID");
        if (video.IsLoaded())
        {
            video.Show();
        }
    }

    static void HandleRewarded(object sender, Reward args)
    {
        Action reward = onRewarded;
        onRewarded = null;
        if (reward != null)
        {
            reward();
        }
    }
}
