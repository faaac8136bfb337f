/*
 * Runs the truck selection screen. One truck model is visible at a time, the player steps through
 * the models with wrap-around, and models not yet owned show a lock overlay, a buy button and a
 * price. Ownership, balance and the chosen index all live in PlayerPrefs under the keys "TruckN"
 * (1-based), "TotalEarnedMoney" and "SelectedTruck", so other panels that read those keys share
 * the state. Start seeds defaults on first launch and builds the first view. The arrow handlers
 * save the new index before checkSelectedTruck redraws the view from the keys. Leaving the screen
 * plays an out animation, and a coroutine waits for it to end before swapping panels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectTruckPanel : Singleton<SelectTruckPanel>
{
    /// <summary>
    /// Models in selection order: index i matches the pref key "Truck" + (i + 1) and truckPrice[i],
    /// so the three must stay aligned.
    /// </summary>
    public GameObject[] TruckModel;

    public Text moneyText;

    public RawImage lockImage;
    public RawImage buyImage;

    /// <summary>
    /// Indexed like TruckModel and needs at least as many entries, or the price lookups throw.
    /// </summary>
    public int[] truckPrice;
    public Text truckPriceText;

    public GameObject removeAdButton;
    public GameObject unlockAllTruck;

    /// <summary>
    /// Cached copy of the "SelectedTruck" pref. buyClick and UnlockAll read this field instead of
    /// the pref, so it must be refreshed whenever the pref changes.
    /// </summary>
    int truckModelIndex;

    /// <summary>
    /// Runs every time the panel is shown, so the balance text picks up money changed elsewhere;
    /// Start runs only once.
    /// </summary>
    void OnEnable()
    {
        GoogleMobileAdsDemoScript.Instance.LogScreen("Select_Truck_Screen");
        moneyText.text = PlayerPrefs.GetInt("TotalEarnedMoney").ToString();
    }

    private void Start()
    {
        // GetInt returns 0 for a missing key, so this block runs only on first launch. Writing a
        // nonzero marker at the end stops it from running again and resetting ownership.
        if (PlayerPrefs.GetInt("SetTruckValue") == 0)
        {
            // Only Truck1 starts owned.
            PlayerPrefs.SetInt("Truck1", 1);
            PlayerPrefs.SetInt("Truck2", 0);
            PlayerPrefs.SetInt("Truck3", 0);
            // Seeds LevelTime1 through LevelTime30 with 1000.
            for (int i = 1; i <= 30; i++)
            {
                PlayerPrefs.SetFloat("LevelTime" + i, 1000f);
            }
            PlayerPrefs.SetInt("SetTruckValue", 123);
        }

        if (PlayerPrefs.GetInt("RemoveAdComplete") == 2)
        {
            removeAdButton.gameObject.SetActive(false);
        }
        truckModelIndex = PlayerPrefs.GetInt("SelectedTruck");

        // If the stored index is outside the array, every model stays hidden.
        for (int i = 0; i < TruckModel.Length; i++)
        {
            if (i == PlayerPrefs.GetInt("SelectedTruck"))
            {
                TruckModel[i].SetActive(true);
            }
            else
            {
                TruckModel[i].SetActive(false);
            }
        }

        // Ownership keys are 1-based, so selected index 0 checks "Truck1". A missing key reads 0
        // and counts as locked.
        if (PlayerPrefs.GetInt("Truck" + (PlayerPrefs.GetInt("SelectedTruck") + 1)) == 0)
        {
            lockImage.gameObject.SetActive(true);
            buyImage.gameObject.SetActive(true);
            truckPriceText.text = truckPrice[PlayerPrefs.GetInt("SelectedTruck")].ToString();
        }
        else
        {
            lockImage.gameObject.SetActive(false);
            buyImage.gameObject.SetActive(false);
        }

        // The flag reaches 1 either through UnlockAll or through buyClick once each of Truck1 to
        // Truck4 is owned.
        if (PlayerPrefs.GetInt("UnlockAllTruck").Equals(1))
        {
            unlockAllTruck.SetActive(false);
        }
        else
        {
            unlockAllTruck.SetActive(true);
        }
    }

    void Update()
    {
        // Only the Began phase of the first touch counts. The raycast needs colliders on objects
        // named "1" to "6", and the name chosen picks the number passed to MoreGamesLink.
        if (Input.touchCount > 0)
        {
            ////  oter game link
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                RaycastHit hit;
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.transform.name.Equals("1"))
                    {
                        MoreGamesLink(1);
                    }
                    else if (hit.transform.name.Equals("2"))
                    {
                        MoreGamesLink(2);
                    }
                    else if (hit.transform.name.Equals("3"))
                    {
                        MoreGamesLink(3);
                    }
                    else if (hit.transform.name.Equals("4"))
                    {
                        MoreGamesLink(4);
                    }
                    else if (hit.transform.name.Equals("5"))
                    {
                        MoreGamesLink(5);
                    }
                    else if (hit.transform.name.Equals("6"))
                    {
                        MoreGamesLink(6);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Turns off the camera rotation and control that SplashPanel.OnStartClick turns on.
    /// </summary>
    public void BackClick()
    {
        UIManager.Instance.uiAnimationClip.Play("SelectCarOut");
        // Started by name. SplashInPlay does the panel swap only after SelectCarOut stops playing.
        StartCoroutine("SplashInPlay");

        RotateCamera.instance.enabled = false;
        UIManager.Instance.canControlCamera = false;

        GoogleMobileAdsDemoScript.Instance.LogEvent("SelectTruck", "Clicked", "Back", 1);
        UIManager.Instance.ClickSoundPlay();
    }

    public void FreeCashClick()
    {
        MyExtension.Open(UIManager.Instance.FreeCoinPanel);
        UIManager.Instance.uiAnimationClip.Play("FreeCoinOpen");

        GoogleMobileAdsDemoScript.Instance.LogEvent("SelectTruck", "Clicked", "Free_Cash", 1);
        UIManager.Instance.ClickSoundPlay();
    }
    /// <summary>
    /// Sets keys Truck1 through TruckN for N models, raises the flag, then redraws the current
    /// model so its lock overlay and buy image hide.
    /// </summary>
    public void UnlockAll()
    {
        UIManager.Instance.ClickSoundPlay();
        for (int i = 1; i <= TruckModel.Length; i++)
        {
            PlayerPrefs.SetInt("Truck" + i, 1);
        }
        PlayerPrefs.SetInt("UnlockAllTruck", 1);
        unlockAllTruck.SetActive(false);
        checkSelectedTruck(truckModelIndex);
    }
    /// <summary>
    /// The lock overlay's active state serves as the ownership test, so checkSelectedTruck and
    /// buyClick must keep it in step with the prefs.
    /// </summary>
    public void DriveClick()
    {
        if (lockImage.gameObject.activeSelf)
        {
            MyExtension.Open(UIManager.Instance.unlockTruck);
            UIManager.Instance.uiAnimationClip.Play("unlockTruckOpen");
        }
        else
        {
            UIManager.Instance.uiAnimationClip.Play("SelectCarOut");
            StartCoroutine("ModeInPlay");
            // Hides the current banner before showing one at the bottom.
            GoogleMobileAdsDemoScript.Instance.HideBanner();
            GoogleMobileAdsDemoScript.Instance.ShowBannerBottom();
        }
        GoogleMobileAdsDemoScript.Instance.LogEvent("SelectTruck", "Clicked", "Drive", 1);
        UIManager.Instance.ClickSoundPlay();
    }
    /// <summary>
    /// Reads the index back from prefs rather than the field, steps down by one and wraps: with 4
    /// models, 0 becomes 3.
    /// </summary>
    public void LeftTruckSelectionClick()
    {
        truckModelIndex = PlayerPrefs.GetInt("SelectedTruck");
        truckModelIndex--;
        if (truckModelIndex < 0)
        {
            truckModelIndex = TruckModel.Length - 1;
        }
        PlayerPrefs.SetInt("SelectedTruck", truckModelIndex);
        checkSelectedTruck(truckModelIndex);
        GoogleMobileAdsDemoScript.Instance.LogEvent("SelectTruck", "Clicked", "Change_Truck_Left", 1);
        UIManager.Instance.ClickSoundPlay();
    }
    /// <summary>
    /// Same as the left arrow but wraps upward: with 4 models, index 3 becomes 0.
    /// </summary>
    public void RightTruckSelectionClick()
    {
        truckModelIndex = PlayerPrefs.GetInt("SelectedTruck");
        truckModelIndex++;
        if (truckModelIndex >= TruckModel.Length)
        {
            truckModelIndex = 0;
        }
        PlayerPrefs.SetInt("SelectedTruck", truckModelIndex);
        checkSelectedTruck(truckModelIndex);
        GoogleMobileAdsDemoScript.Instance.LogEvent("SelectTruck", "Clicked", "Change_Truck_Right", 1);
        UIManager.Instance.ClickSoundPlay();
    }

    /// <summary>
    /// A balance equal to the price is enough. Example: balance 500 and price 300 leave 200, which
    /// is saved and shown, and the truck's key is set to 1.
    /// </summary>
    public void buyClick()
    {
        if (PlayerPrefs.GetInt("TotalEarnedMoney") < truckPrice[truckModelIndex])
        {
            MyExtension.Open(UIManager.Instance.noMoneyPanel);
            UIManager.Instance.uiAnimationClip.Play("noMoneyOpen");
        }
        else
        {
            int balance = PlayerPrefs.GetInt("TotalEarnedMoney");
            balance = balance - truckPrice[truckModelIndex];
            PlayerPrefs.SetInt("TotalEarnedMoney", balance);
            moneyText.text = balance.ToString();

            lockImage.gameObject.SetActive(false);
            buyImage.gameObject.SetActive(false);
            PlayerPrefs.SetInt("Truck" + (truckModelIndex + 1), 1);

            // Checks exactly the keys Truck1 to Truck4. The button itself is hidden only on the
            // next Start, which reads the flag.
            if ((PlayerPrefs.GetInt("Truck" + 1) == 1) && (PlayerPrefs.GetInt("Truck" + 2) == 1) && (PlayerPrefs.GetInt("Truck" + 3) == 1)
                && (PlayerPrefs.GetInt("Truck" + 4) == 1))
            {
                PlayerPrefs.SetInt("UnlockAllTruck", 1);
            }
        }

        GoogleMobileAdsDemoScript.Instance.LogEvent("SelectTruck", "Clicked", "Buy", 1);
        UIManager.Instance.ClickSoundPlay();
    }


    /// <summary>
    /// Calls Show_R, then stores 1 under "RewordType"; TimeOverPanel stores 3 under the same key
    /// from its own button.
    /// </summary>
    public void OnIncreseMoney()
    {
        UIManager.Instance.ClickSoundPlay();
        GoogleMobileAdsDemoScript.Instance.Show_R();
        GoogleMobileAdsDemoScript.Instance.LogEvent("SelectTruck", "Clicked", "Increase_Money", 1);
        PlayerPrefs.SetInt("RewordType", 1);
    }
    /// <summary>
    /// Adds 100 to the saved balance and redraws the text from the stored value.
    /// </summary>
    public void EarnMoney100()
    {
        UIManager.Instance.ClickSoundPlay();
        PlayerPrefs.SetInt("TotalEarnedMoney", PlayerPrefs.GetInt("TotalEarnedMoney") + 100);
        moneyText.text = PlayerPrefs.GetInt("TotalEarnedMoney").ToString();
    }

    /// <summary>
    /// Shows only the model at the given index and sets the lock overlay and price from that
    /// truck's ownership key.
    /// </summary>
    void checkSelectedTruck(int index)
    {
        for (int i = 0; i < TruckModel.Length; i++)
        {
            if (i == index)
            {
                TruckModel[i].SetActive(true);

                if (PlayerPrefs.GetInt("Truck" + (i + 1)) == 0)
                {
                    lockImage.gameObject.SetActive(true);
                    buyImage.gameObject.SetActive(true);
                    truckPriceText.text = truckPrice[i].ToString();
                }
                else
                {
                    lockImage.gameObject.SetActive(false);
                    buyImage.gameObject.SetActive(false);
                }
            }
            else
            {
                TruckModel[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Values 1 to 6 each open a fixed store link; any other value opens nothing.
    /// </summary>
    void MoreGamesLink(int i)
    {
        if (i == 1)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.zenvono.impossiblebusskytrackssimulator");
        }
        else if (i == 2)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.zenvono.madsurvivordeathdriftNew");
        }
        else if (i == 3)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.zenvono.crazyimpossiblemonstertrucksurvivor");
        }
        else if (i == 4)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.zenvono.extremebikeimpossibletracks");
        }
        else if (i == 5)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.zenvono.survivorcarcops");
        }
        else if (i == 6)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.zenvono.impossiblebicyclequadstunts");
        }
    }
    /// <summary>
    /// WaitWhile checks each frame until SelectCarOut stops. Then the splash panel opens, this one
    /// closes, SplashIn plays and Show_I is called.
    /// </summary>
    IEnumerator SplashInPlay()
    {
        yield return new WaitWhile(() => UIManager.Instance.uiAnimationClip.IsPlaying("SelectCarOut"));
        MyExtension.Open(UIManager.Instance.splashPanel);
        MyExtension.Close(UIManager.Instance.selectTruck);
        UIManager.Instance.uiAnimationClip.Play("SplashIn");

        GoogleMobileAdsDemoScript.Instance.Show_I();
    }
    /// <summary>
    /// Same wait as SplashInPlay, then moves to the mode selection panel with modeIn and no Show_I
    /// call.
    /// </summary>
    IEnumerator ModeInPlay()
    {
        yield return new WaitWhile(() => UIManager.Instance.uiAnimationClip.IsPlaying("SelectCarOut"));

        MyExtension.Open(UIManager.Instance.selectMode);
        MyExtension.Close(UIManager.Instance.selectTruck);
        UIManager.Instance.uiAnimationClip.Play("modeIn");
    }
}
