/*
 * Runs the title screen. It shows the saved truck model and balance. Its buttons open the
 * settings, shop and exit panels, or call the ad script for more games, rating and the poster
 * link. Pressing start turns on camera rotation, plays SplashOut, and a coroutine waits for the
 * clip before swapping to truck selection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SplashPanel : Singleton<SplashPanel>
{
    public Text moneyText;
    public GameObject[] TruckModel;
    private int truckModelIndex;

    public RawImage restoreImage;

    public Animation bg;
    public RawImage posterImage;

    private string profileImageURL = "https://www.drupal.org/files/profile_default.png";

    // Use this for initialization
    void Start()
    {
        // Time scale carries across scene loads, so this restores normal speed if an earlier scene
        // changed it.
        Time.timeScale = 1f;
        truckModelIndex = PlayerPrefs.GetInt("SelectedTruck");
        checkSelectedTruck(truckModelIndex);
        GoogleMobileAdsDemoScript.Instance.LogScreen("Splash_Screen");
    }

    /// <summary>
    /// Runs every time the panel is shown, so the balance reflects purchases made on the truck
    /// screen.
    /// </summary>
    void OnEnable()
    {
        moneyText.text = PlayerPrefs.GetInt("TotalEarnedMoney").ToString();
    }
    public void OnStartClick()
    {
        UIManager.Instance.ClickSoundPlay();
        // Turns back on the camera rotation and control that SelectTruckPanel.BackClick turns off.
        RotateCamera.instance.enabled = true;
        UIManager.Instance.canControlCamera = true;
        UIManager.Instance.uiAnimationClip.Play("SplashOut");
        StartCoroutine("TruckSelectInPlay");
        GoogleMobileAdsDemoScript.Instance.LogEvent("Splash", "Clicked", "Drive", 1);
    }

    public void OnSettingOpen()
    {
        UIManager.Instance.ClickSoundPlay();
        MyExtension.Open(UIManager.Instance.settingPanel);
        UIManager.Instance.uiAnimationClip.Play("SettingOpen");
        GoogleMobileAdsDemoScript.Instance.LogEvent("Splash", "Clicked", "Setting", 1);
    }

    public void OnMoreGameClick()
    {
        UIManager.Instance.ClickSoundPlay();
        GoogleMobileAdsDemoScript.Instance.MoreGames();
        GoogleMobileAdsDemoScript.Instance.LogEvent("Splash", "Clicked", "Moregame", 1);
    }

    public void OnRateUsClick()
    {
        UIManager.Instance.ClickSoundPlay();
        GoogleMobileAdsDemoScript.Instance.RateUs();
        GoogleMobileAdsDemoScript.Instance.LogEvent("Splash", "Clicked", "Rateus", 1);
    }

    public void OnCoinPurchaseClick()
    {
        UIManager.Instance.ClickSoundPlay();
        MyExtension.Open(UIManager.Instance.shopPanel);
        GoogleMobileAdsDemoScript.Instance.LogEvent("Splash", "Clicked", "Coin_Purchase", 1);
        UIManager.Instance.uiAnimationClip.Play("shopOpen");
    }

    public void OnQuitClick()
    {
        UIManager.Instance.ClickSoundPlay();
        MyExtension.Open(UIManager.Instance.exitPanel);
        GoogleMobileAdsDemoScript.Instance.LogEvent("Splash", "Clicked", "Quit", 1);
        UIManager.Instance.uiAnimationClip.Play("ExitOpen");
    }

    /// <summary>
    /// Plays the same MarketingClose clip that PosterClick plays after opening its link.
    /// </summary>
    public void ClosePoster()
    {
        UIManager.Instance.ClickSoundPlay();
        bg.Play("MarketingClose");
    }

    public void PosterClick()
    {
        UIManager.Instance.ClickSoundPlay();
        // Both the link and the event name come from fields on the ad script.
        Application.OpenURL(GoogleMobileAdsDemoScript.Instance.applinkURL);
        GoogleMobileAdsDemoScript.Instance.LogEvent(GoogleMobileAdsDemoScript.Instance.marketingAppName, "OpenLink", "Clicked", 1);
        bg.Play("MarketingClose");
    }
    /// <summary>
    /// Shows only the truck at the given index; a value outside the array leaves every model
    /// hidden.
    /// </summary>
    void checkSelectedTruck(int index)
    {
        for (int i = 0; i < TruckModel.Length; i++)
        {
            if (i == index)
            {
                TruckModel[i].SetActive(true);
            }
            else
            {
                TruckModel[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// WaitWhile checks each frame until SplashOut stops. Then this panel closes, the truck
    /// selection panel opens and SelectCarIn plays.
    /// </summary>
    IEnumerator TruckSelectInPlay()
    {
        yield return new WaitWhile(() => UIManager.Instance.uiAnimationClip.IsPlaying("SplashOut"));

        MyExtension.Close(UIManager.Instance.splashPanel);
        MyExtension.Open(UIManager.Instance.selectTruck);
        UIManager.Instance.uiAnimationClip.Play("SelectCarIn");


    }
}
