/*
 * Creates the banner, interstitial and rewarded ads on the first call to any public method.
 * ShowFullAds hands its action to afterAd and shows the interstitial. The interstitial's close
 * handler takes that action, runs it and reloads, so the caller's next step waits for the ad. With
 * no ad loaded, the action runs at once and a load is requested. The rewarded ad adds its reward
 * as coins through GameInterface and reloads when closed.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

// Ad network calls: banner, full-screen ads between screens and a rewarded video for free coins.
public static class AdsManager
{
    public const int FreeCoins = 100;
    private const string BannerId = "YOUR_BANNER_AD_UNIT_ID";
    private const string InterstitialId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    private const string RewardedId = "YOUR_REWARDED_AD_UNIT_ID";

    private static BannerView banner;
    private static InterstitialAd interstitial;
    private static RewardedAd rewarded;
    // Run when the full-screen ad closes.
    private static Action afterAd;

    private static void Init()
    {
        // A non-null banner means all three ads and their handlers already exist, so the handlers
        // are attached only once.
        if (banner != null) return;
        banner = new BannerView(BannerId);
        interstitial = new InterstitialAd(InterstitialId);
        interstitial.OnAdClosed += (s, e) =>
        {
            Action a = afterAd;
            afterAd = null;
            if (a != null) a();
            interstitial.LoadAd();
        };
        interstitial.OnAdFailedToLoad += (s, e) => Debug.Log(e.Message);
        rewarded = new RewardedAd(RewardedId, FreeCoins);
        rewarded.OnUserEarnedReward += (s, e) => GameInterface.gameInterface.AddCoins((int)e.Amount);
        rewarded.OnAdClosed += (s, e) => rewarded.LoadAd();
        rewarded.OnAdFailedToLoad += (s, e) => Debug.Log(e.Message);
        interstitial.LoadAd();
        rewarded.LoadAd();
    }

    public static void ShowFullAds(Action action)
    {
        Init();
        if (interstitial.IsLoaded())
        {
            afterAd = action;
            interstitial.Show();
        }
        else
        {
            if (action != null) action();
            interstitial.LoadAd();
        }
    }

    public static void HideBanner()
    {
        Init();
        banner.Hide();
    }

    public static void GetFreeCoins()
    {
        Init();
        if (rewarded.IsLoaded()) rewarded.Show();
        else rewarded.LoadAd();
    }
}
