// Stand-in for the Google Mobile Ads SDK (not here): ads load at once, and a shown ad closes at once.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        private string id;

        public BannerView(string adUnitId)
        {
            id = adUnitId;
        }

        public void Hide()
        {
            Debug.Log("Banner hidden: " + id);
        }
    }

    public class Reward : EventArgs
    {
        public double Amount;
    }

    public abstract class FullScreenAd
    {
        private string id;
        private bool loaded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        protected FullScreenAd(string adUnitId)
        {
            id = adUnitId;
        }

        public void LoadAd()
        {
            loaded = !string.IsNullOrEmpty(id);
            if (!loaded && OnAdFailedToLoad != null) OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No ad unit id" });
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>
        /// Here Show raises the reward and OnAdClosed at once, inside the call, unlike the real
        /// SDK, where they come only after the user watches and closes the ad.
        /// </summary>
        public void Show()
        {
            if (!loaded) return;
            Debug.Log("Ad shown: " + id);
            Earn();
            loaded = false;
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }

        protected virtual void Earn()
        {
        }
    }

    public class InterstitialAd : FullScreenAd
    {
        public InterstitialAd(string adUnitId) : base(adUnitId)
        {
        }
    }

    public class RewardedAd : FullScreenAd
    {
        private double amount;
        public event EventHandler<Reward> OnUserEarnedReward;

        public RewardedAd(string adUnitId, double rewardAmount) : base(adUnitId)
        {
            amount = rewardAmount;
        }

        protected override void Earn()
        {
            if (OnUserEarnedReward != null) OnUserEarnedReward(this, new Reward { Amount = amount });
        }
    }
}
