/*
 * Runs the mode-select screen. Level mode saves Mode 1 and, once "modeOut" ends, opens the level
 * panel. The other mode saves Mode 2 and loads the Load scene, but only after more than 15 levels
 * are completed; otherwise it shows an alert. Back returns to truck selection once "modeOut"
 * finishes. Camera control is turned off when the panel is enabled and turned back on only by
 * BackModeClick.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ModeSelect1 : Singleton<ModeSelect1> {

    public RawImage lockRawImage;

    void OnEnable() {

        GoogleMobileAdsDemoScript.Instance.LogScreen("Mode_Screen");
        UIManager.Instance.canControlCamera = false;
    }

    // Use this for initialization
    void Start() {

        // Needs 16 or more completed levels; the same threshold gates OnModeClick.
        if (PlayerPrefs.GetInt("TotalLevelCompleted") > 15) {
            lockRawImage.gameObject.SetActive(false);
        }
    }

    public void BackModeClick() {

        GoogleMobileAdsDemoScript.Instance.HideBannerBottom();
        GoogleMobileAdsDemoScript.Instance.ShowBanner();

        UIManager.Instance.canControlCamera = true;
        UIManager.Instance.uiAnimationClip.Play("modeOut");
        // StartCoroutine by string finds the method by its name, so renaming the coroutine breaks
        // this call silently.
        StartCoroutine("TruckSelectInPlay");

        GoogleMobileAdsDemoScript.Instance.LogEvent("Mode", "Clicked", "Back", 1);
        UIManager.Instance.ClickSoundPlay();
    }

    public void OnLevelClick() {
        UIManager.Instance.uiAnimationClip.Play("modeOut");
        // Mode 1 is stored before the level panel opens, so a later level choice starts in this
        // mode.
        PlayerPrefs.SetInt("Mode", 1);
        StartCoroutine("LevelSelectInPlay");

        GoogleMobileAdsDemoScript.Instance.LogEvent("Mode", "Clicked", "Level", 1);
        UIManager.Instance.ClickSoundPlay();
    }

    public void OnModeClick() {

        UIManager.Instance.ClickSoundPlay();

        if (PlayerPrefs.GetInt("TotalLevelCompleted") > 15) {

            PlayerPrefs.SetInt("Mode", 2);

            GoogleMobileAdsDemoScript.Instance.LogEvent("Mode", "Clicked", "Mode", 1);
            GoogleMobileAdsDemoScript.Instance.HideBanner();
            SceneManager.LoadScene("Load");

        } else {
            // The alert is opened first so that its open animation has an active panel to play on.
            UIManager.Instance.freeModeAlert.Open();
            UIManager.Instance.uiAnimationClip.Play("FreeModeMessageOpen");
        }

    }

    IEnumerator TruckSelectInPlay() {
        // The truck panel opens only after "modeOut" stops, and this panel is closed in the same
        // frame.
        yield return new WaitWhile(() => UIManager.Instance.uiAnimationClip.IsPlaying("modeOut"));
        UIManager.Instance.selectTruck.Open();
        UIManager.Instance.selectMode.Close();
        UIManager.Instance.uiAnimationClip.Play("SelectCarIn");

    }

    IEnumerator LevelSelectInPlay() {
        yield return new WaitWhile(() => UIManager.Instance.uiAnimationClip.IsPlaying("modeOut"));
        UIManager.Instance.selectLevel.Open();
        UIManager.Instance.selectMode.Close();
        UIManager.Instance.uiAnimationClip.Play("SelectLevelIn");
    }
}
