/*
 * A second level-select controller driven by SnapScrolling. On Start it moves the banner to the
 * bottom when an "Ads" object exists. Level_Click starts the snapped level if it is unlocked. Back
 * plays "SelectLevelOut", and the coroutine waits for it before returning to mode select and
 * calling Show_I.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class SelectLevel_Panel : MonoBehaviour {

    private GameObject GoAds;
    private GoogleMobileAdsDemoScript GMADS;

    /// <summary>
    /// Logs the same "Level_Screen" name as LevelPanel does.
    /// </summary>
    void OnEnable() {

        GoogleMobileAdsDemoScript.Instance.LogScreen("Level_Screen");
    }

    void Start() {

        // GMADS stays null when no object named "Ads" exists; showBannerAds and BackLevelClick
        // check for that.
        GoAds = GameObject.Find("Ads");

        if (GoAds)
            GMADS = GoAds.GetComponent<GoogleMobileAdsDemoScript>();

        showBannerAds();
    }

    public void Level_Click() {

        // TotalLevelCompleted holds the highest unlocked level count; the snapped button id is
        // zero-based, so +1 gives the level number.
        if (PlayerPrefs.GetInt("TotalLevelCompleted") >= SnapScrolling.instance.SelectedButtonID + 1) {

            // Saves LevelNo and loads Load, as LevelPanel does.
            PlayerPrefs.SetInt("LevelNo", SnapScrolling.instance.SelectedButtonID + 1);
            // This path plays no click sound, logs no event and does not randomise levels 26 to
            // 30.
            SceneManager.LoadScene("Load");

        }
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

    void showBannerAds() {
        if (GMADS) {
            GMADS.HideBanner();
            GMADS.ShowBannerBottom();
        }
    }

    /// <summary>
    /// The mode panel opens and this panel's object closes only after "SelectLevelOut" stops
    /// playing.
    /// </summary>
    IEnumerator ModeSelectInPlay() {
        yield return new WaitWhile(() => UIManager.Instance.uiAnimationClip.IsPlaying("SelectLevelOut"));
        UIManager.Instance.selectMode.Open();
        UIManager.Instance.selectLevel.Close();
        UIManager.Instance.uiAnimationClip.Play("modeIn");
        GoogleMobileAdsDemoScript.Instance.Show_I();
    }

}
