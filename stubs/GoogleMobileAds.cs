// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): no ad network. Banners and
// interstitials load at once; a rewarded ad's load answers half a second of real time after it is
// asked, with an error and no ad if the device is offline then; an ad loaded earlier stays loaded.
// Showing one is recorded in Engine.events, and a rewarded ad reports its reward on the next frame,
// as the SDK answers from its own thread.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition
    {
        Top, Bottom
    }

    public class LoadAdError
    {
    }

    public class Reward
    {
        public string Type;
        public double Amount;
    }

    public class BannerView
    {
        internal static readonly List<BannerView> shown = new List<BannerView>();
        readonly AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) => this.position = position;

        /// <summary>Where banners show now.</summary>
        public static IEnumerable<AdPosition> Showing => shown.Select(b => b.position);

        public void LoadAd(AdRequest request) => Show();

        public void Show()
        {
            if (!shown.Contains(this))
                shown.Add(this);
        }

        public void Hide() => shown.Remove(this);
    }

    public class InterstitialAd
    {
        bool shown;

        public static void Load(string adUnitId, AdRequest request, Action<InterstitialAd, LoadAdError> adLoadCallback) => adLoadCallback(new InterstitialAd(), null);

        public bool CanShowAd() => !shown;

        public void Show()
        {
            shown = true;
            Engine.events.Add("ad interstitial");
        }
    }

    public class RewardedAd
    {
        bool shown;

        public static void Load(string adUnitId, AdRequest request, Action<RewardedAd, LoadAdError> adLoadCallback)
        {
            float due = Time.unscaledTime + 0.5f - 1e-5f;
            void Answer()
            {
                if (Time.unscaledTime < due)
                    Engine.NextFrame(Answer);
                else if (Application.internetReachability == NetworkReachability.NotReachable)
                    adLoadCallback(null, new LoadAdError());
                else
                    adLoadCallback(new RewardedAd(), null);
            }
            Engine.NextFrame(Answer);
        }

        public bool CanShowAd() => !shown;

        public void Show(Action<Reward> userRewardEarnedCallback)
        {
            shown = true;
            Engine.events.Add("ad rewarded");
            Engine.NextFrame(() => userRewardEarnedCallback(new Reward { Type = "coins", Amount = 1 }));
        }
    }
}
