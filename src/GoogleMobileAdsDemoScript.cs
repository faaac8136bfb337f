using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// The game's ads object, on the GameObject "Ads" and kept across scenes. It hands banners,
/// interstitials and rewarded ads to Google Mobile Ads and screen views and events to analytics.
/// </summary>
public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public static GoogleMobileAdsDemoScript Instance;

    public string bannerId;
    public string interstitialId;
    public string rewardedId;
    public string moreGamesURL;
    public string rateUsURL;
    public string applinkURL;
    public string marketingAppName;
    public GoogleAnalyticsV4 googleAnalytics;

    BannerView bannerTop;
    BannerView bannerBottom;
    InterstitialAd interstitial;
    RewardedAd rewarded;

    void Awake()
    {
        // The copy that comes with the menu scene on a later load gives way to the first one.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
        RequestInterstitial();
        RequestRewarded();
    }

    /// <summary>
    /// The remove-ads purchase saves 2 under "RemoveAdComplete"; banners and interstitials stop.
    /// </summary>
    bool AdsRemoved()
    {
        return PlayerPrefs.GetInt("RemoveAdComplete") == 2;
    }

    public void ShowBanner()
    {
        if (!AdsRemoved())
        {
            bannerTop = ShowBanner(bannerTop, AdPosition.Top);
        }
    }

    public void HideBanner()
    {
        if (bannerTop != null)
        {
            bannerTop.Hide();
        }
    }

    public void ShowBannerBottom()
    {
        if (!AdsRemoved())
        {
            bannerBottom = ShowBanner(bannerBottom, AdPosition.Bottom);
        }
    }

    public void HideBannerBottom()
    {
        if (bannerBottom != null)
        {
            bannerBottom.Hide();
        }
    }

    BannerView ShowBanner(BannerView banner, AdPosition position)
    {
        if (banner == null)
        {
            banner = new BannerView(bannerId, AdSize.Banner, position);
            banner.LoadAd(new AdRequest());
        }
        banner.Show();
        return banner;
    }

    public void Show_I()
    {
        if (!AdsRemoved() && interstitial != null && interstitial.CanShowAd())
        {
            interstitial.Show();
            RequestInterstitial();
        }
    }

    /// <summary>
    /// Offline, the scene's no-internet panel opens; with no rewarded ad ready (still loading, or
    /// already shown), its try-again panel opens and a new ad is asked for. Nothing is paid then.
    /// </summary>
    public void Show_R()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            OpenAlert(true);
        }
        else if (rewarded != null && rewarded.CanShowAd())
        {
            rewarded.Show(reward => GiveReward());
            RequestRewarded();
        }
        else
        {
            OpenAlert(false);
            RequestRewarded();
        }
    }

    /// <summary>
    /// Opens the no-internet or try-again panel with its clip, in the menu when UIManager is
    /// there, otherwise in the play area, as the panels pick the scene when they close.
    /// </summary>
    void OpenAlert(bool offline)
    {
        string clip = offline ? "NoInternetOpen" : "TryAgainOpen";
        if (UIManager.Instance != null)
        {
            UIManager.Instance.uiAnimationClip.Play(clip);
            (offline ? (MonoBehaviour)UIManager.Instance.noInternetPanel : UIManager.Instance.tryAgainPanel).Open();
        }
        else
        {
            UIManagerPlayArea.Instance.playAreaAlertAnimation.Play(clip);
            (offline ? (MonoBehaviour)UIManagerPlayArea.Instance.noInternetPanel : UIManagerPlayArea.Instance.tryAgainPanel).Open();
        }
    }

    void RequestInterstitial()
    {
        InterstitialAd.Load(interstitialId, new AdRequest(), (ad, error) => interstitial = ad);
    }

    void RequestRewarded()
    {
        RewardedAd.Load(rewardedId, new AdRequest(), (ad, error) => rewarded = ad);
    }

    /// <summary>
    /// Pays the rewarded ad by the "RewordType" its caller saved: 1 truck screen money, 2 free
    /// coins in the menu or a new life in the play area, 3 more time, 4 and 5 double money.
    /// </summary>
    void GiveReward()
    {
        switch (PlayerPrefs.GetInt("RewordType"))
        {
            case 1:
                UIManager.Instance.selectTruck.EarnMoney100();
                break;
            case 2:
                if (UIManager.Instance != null)
                {
                    UIManager.Instance.FreeCoinPanel.EarnMoney50();
                }
                else
                {
                    UIManagerPlayArea.Instance.GetLife();
                }
                break;
            case 3:
                UIManagerPlayArea.Instance.GetTime();
                break;
            case 4:
                UIManagerPlayArea.Instance.levelCompletePanel.GetDoubleMoneyComplete();
                break;
            case 5:
                UIManagerPlayArea.Instance.levelCompletePanelFree.GetDoubleMoneyComplete();
                break;
        }
    }

    public void LogScreen(string screenName)
    {
        googleAnalytics.LogScreen(screenName);
    }

    public void LogEvent(string category, string action, string label, long value)
    {
        googleAnalytics.LogEvent(category, action, label, value);
    }

    public void MoreGames()
    {
        Application.OpenURL(moreGamesURL);
    }

    public void RateUs()
    {
        Application.OpenURL(rateUsURL);
    }
}
