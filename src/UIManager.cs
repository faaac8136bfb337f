/*
 * Drives the main menu UI: it holds references to the menu panels and applies saved settings on
 * Start. On the first run it writes default preferences, then sets the sound icons and background
 * audio. After 0.5 s it may show the rate prompt, and after 1 s it swaps banner ads and fills the
 * shop price labels from the in-app purchase catalog. Each purchase handler adds its coin amount
 * to the saved money total and refreshes the splash panel's money text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using UnityEngine.Purchasing;

public class UIManager : MonoBehaviour
{
   

    public SplashPanel splashPanel;
    public SettingPanel settingPanel;
    public ShopPanel shopPanel;
    public SelectTruckPanel selectTruck;
    public SelectLevel_Panel selectLevel;
    public ModeSelect1 selectMode;
    public UnlockTruckAlert unlockTruck;
    public FreeModeAlert freeModeAlert;
    public FreeCoinPanel FreeCoinPanel;
    public NoMoneyPanel noMoneyPanel;
    public NoInternetPanel noInternetPanel;
    public TryAgainPanel tryAgainPanel;
    public RateUsPanel rateUsPanel;
    public ExitPanel exitPanel;
    public Animation uiAnimationClip;
    public RawImage soundOn;
    public RawImage soundOff;
    public bool canControlCamera;
    public static UIManager Instance;
    #region Methods
    // Use this for initialization
    void Start()
    {
            Instance = this;
        // A stored marker of 123 means the first-run defaults were already written: sound setting
        // 0 and one unlocked level.
        if (PlayerPrefs.GetInt("OneTimeCall123") == 0)
        {
            PlayerPrefs.SetInt("SoundSelected", 0);
            PlayerPrefs.SetInt("TotalLevelCompleted", 1);
            PlayerPrefs.SetInt("OneTimeCall123", 123);
        }
        SoundCheck();
        // Invoked by method name after 0.5 s, so renaming RateUSAlert breaks this call.
        Invoke("RateUSAlert", 0.5f);
        StartCoroutine("showBannerAds");
    }

    IEnumerator showBannerAds()
    {

       yield return new WaitForSeconds(1);
        GoogleMobileAdsDemoScript.Instance.HideBannerBottom();
        GoogleMobileAdsDemoScript.Instance.ShowBanner();
        //Coins
        shopPanel.coinPrice.Add(CodelessIAPStoreListener.Instance.GetProduct("com.christmashillclimbtruck.1000coin").metadata.localizedPriceString);
        shopPanel.coinPrice.Add(CodelessIAPStoreListener.Instance.GetProduct("com.christmashillclimbtruck.2500coin").metadata.localizedPriceString);
        shopPanel.coinPrice.Add(CodelessIAPStoreListener.Instance.GetProduct("com.christmashillclimbtruck.4000coin").metadata.localizedPriceString);
        // Each fetched localized price is copied into the matching label, so priceText needs at
        // least as many entries as coinPrice.
        for (int i = 0; i < shopPanel.coinPrice.Count; i++)
        {
            shopPanel.priceText[i].text = shopPanel.coinPrice[i];
        }
      
    }
    public void RemoveAdComplete()
    {
        // Stores 2 as the removed-ads flag, then hides the purchase button and both banners.
        PlayerPrefs.SetInt("RemoveAdComplete", 2);
        selectTruck.removeAdButton.gameObject.SetActive(false);
        GoogleMobileAdsDemoScript.Instance.HideBannerBottom();
        GoogleMobileAdsDemoScript.Instance.HideBanner();
    }

    public void Purchase1000Complete()
    {
        PlayerPrefs.SetInt("TotalEarnedMoney", PlayerPrefs.GetInt("TotalEarnedMoney") + 1000);
        splashPanel.moneyText.text = PlayerPrefs.GetInt("TotalEarnedMoney").ToString();
    }
    public void Purchase2500Complete()
    {
        PlayerPrefs.SetInt("TotalEarnedMoney", PlayerPrefs.GetInt("TotalEarnedMoney") + 2500);
        splashPanel.moneyText.text = PlayerPrefs.GetInt("TotalEarnedMoney").ToString();
    }
    public void Purchase4000Complete()
    {
        PlayerPrefs.SetInt("TotalEarnedMoney", PlayerPrefs.GetInt("TotalEarnedMoney") + 4000);
        splashPanel.moneyText.text = PlayerPrefs.GetInt("TotalEarnedMoney").ToString();
    }
  

   

    public void ClickSoundPlay()
    {
        // The click sound plays only when the saved sound setting is 0.
        if (PlayerPrefs.GetInt("SoundSelected") == 0)
        {
            BGSound.Instance.BT_Sound_Effect();
        }
    }
    void RateUSAlert()
    {
        // The prompt appears only when RateClick is 1 and RateYes is 0, and RateClick is reset to
        // 0 so it shows once per set.
        if (PlayerPrefs.GetInt("RateClick") == 1 && PlayerPrefs.GetInt("RateYes") == 0)
        {
            rateUsPanel.Open();
            uiAnimationClip.Play("RateUsOpen");
            PlayerPrefs.SetInt("RateClick", 0);
        }
    }

   

    void SoundCheck()
    {
        // A value of 0 hides soundOn, shows soundOff, starts the background sound and stops the
        // music; any other value hides soundOff and stops both.
        if (PlayerPrefs.GetInt("SoundSelected") == 0)
        {
            soundOn.gameObject.SetActive(false);
            soundOff.gameObject.SetActive(true);
            BGSound.Instance.Play_BG_Sound();
            BGSound.Instance.Stop_BG_Music();
        }
        else
        {
            soundOn.gameObject.SetActive(true);
            soundOff.gameObject.SetActive(false);
            BGSound.Instance.Stop_BG_Sound();
            BGSound.Instance.Stop_BG_Music();
        }
    }

    #endregion
}
