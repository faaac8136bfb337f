/*
 * Runs the level-select screen. Each time the panel is enabled it shows the saved money and sets
 * each lock overlay from the saved TotalLevelCompleted count. On Start it looks for a scene object
 * named "Ads" and moves the banner to the bottom. SelectLevel saves the chosen level and loads the
 * Load scene. BackLevelClick plays the panel's exit animation, and a coroutine waits for it to
 * finish before it swaps to the mode screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelPanel : Singleton<LevelPanel> {
    public Text moneyText;
    public int levelNo;
    public int animationIndex;

    public RawImage[] LockImage;

    private GameObject GoAds;
    private GoogleMobileAdsDemoScript GMADS;

    // Use this for initialization
    void Start() {
        animationIndex = 0;
        // Find returns null when no object named "Ads" exists, so GMADS stays null and the banner
        // calls guarded by it are skipped.
        GoAds = GameObject.Find("Ads");

        if (GoAds)
            GMADS = GoAds.GetComponent<GoogleMobileAdsDemoScript>();

        showBannerAds();
    }

    void showBannerAds() {
        if (GMADS) {
            GMADS.HideBanner();
            GMADS.ShowBannerBottom();
        }
    }

    void LockImageDisable() {
        for (int i = 0; i < LockImage.Length; i++) {
            // An index is unlocked when the saved count is at least that index. With 3 completed,
            // overlays 0 to 3 hide, so four entries are open. With nothing saved, GetInt returns 0
            // and only overlay 0 hides.
            if (PlayerPrefs.GetInt("TotalLevelCompleted") >= i) {
                LockImage[i].gameObject.SetActive(false);
            } else {
                LockImage[i].gameObject.SetActive(true);
            }
        }
    }

    void OnEnable() {
        LockImageDisable();

        moneyText.text = PlayerPrefs.GetInt("TotalEarnedMoney").ToString();

        GoogleMobileAdsDemoScript.Instance.LogScreen("Level_Screen");
    }

    public void SelectLevel(int L) {
        UIManager.Instance.ClickSoundPlay();

        // Levels 26 to 30 are swapped for a random level. Random.Range with int arguments excludes
        // the maximum, so L becomes a value from 1 to 24.
        if (L >= 26 && L <= 30) {
            L = Random.Range(1, 25);
        }

        GoogleMobileAdsDemoScript.Instance.LogEvent("Level_Panel", "Clicked", "Level" + L, 1);

        PlayerPrefs.SetInt("LevelNo", L);
        SceneManager.LoadScene("Load");
        // LoadScene takes effect at the end of the frame, so these banner calls still run in this
        // scene.
        GoogleMobileAdsDemoScript.Instance.HideBanner();
        GoogleMobileAdsDemoScript.Instance.HideBannerBottom();
    }

    public void BackLevelClick() {
        UIManager.Instance.ClickSoundPlay();
        if (GMADS) {
            GMADS.ShowBanner();
            GMADS.HideBannerBottom();
        }
        UIManager.Instance.uiAnimationClip.Play("SelectLevelOut");
        StartCoroutine("ModeSelectInPlay");

        GoogleMobileAdsDemoScript.Instance.LogEvent("Level_Panel", "Clicked", "Back", 1);
    }

    IEnumerator ModeSelectInPlay() {
        // WaitWhile checks the clip every frame, so the panels swap only after "SelectLevelOut"
        // has stopped.
        yield return new WaitWhile(() => UIManager.Instance.uiAnimationClip.IsPlaying("SelectLevelOut"));
        UIManager.Instance.selectMode.Open();
        UIManager.Instance.selectLevel.Close();
        UIManager.Instance.uiAnimationClip.Play("modeIn");
        GoogleMobileAdsDemoScript.Instance.Show_I();
    }


}
