/*
 * Runs the in-game pause menu. Start restores the saved control scheme and sound state. Control
 * choices write RCC_Settings, the saved preference and the button textures together. Resume and
 * close both reset timeScale, play "PauseOut", and wait for it to end before reopening the
 * gameplay panel. Home and Retry switch scenes directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PausePanel : Singleton<PausePanel> {
    public RawImage[] controlRawImage;
    public Texture[] controlTexture;
    public RawImage soundOnTexture;
    public RawImage soundOffTexture;

    // Use this for initialization
    void Start() {

        ControlCheck();
        SoundCheck();

    }

    public void OnHomeButtonClick() {

        UIManagerPlayArea.Instance.ClickSoundPlay();
        SceneManager.LoadScene("Splash");
        GoogleMobileAdsDemoScript.Instance.Show_I();


    }

    public void OnRetryButtonClick() {
        // timeScale is reset before reloading so the next scene runs at normal speed.
        Time.timeScale = 1;
        UIManagerPlayArea.Instance.ClickSoundPlay();
        SceneManager.LoadScene("Load");

    }

    public void OnResumeButtonClick() {
        // timeScale is set to 1 before the clip plays, because PauseAnimationWait polls every
        // frame while the clip runs.
        Time.timeScale = 1;
        UIManagerPlayArea.Instance.ClickSoundPlay();

        UIManagerPlayArea.Instance.playAreaAlertAnimation.Play("PauseOut");
        StartCoroutine("PauseAnimationWait");
    }

    public void OnPauseClose() {
        Time.timeScale = 1;
        UIManagerPlayArea.Instance.ClickSoundPlay();

        UIManagerPlayArea.Instance.playAreaAlertAnimation.Play("PauseOut");
        StartCoroutine("PauseAnimationWait");
    }
    /// <summary>
    /// 0 selects the steering wheel and 1 selects gyro. Any other value, including 2, falls through
    /// to touch screen.
    /// </summary>
    public void OnControlClick(int i) {
        UIManagerPlayArea.Instance.ClickSoundPlay();

        if (i == 0) {
            RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.SteeringWheel;
            PlayerPrefs.SetInt("ControlSelected", 0);
            // Each slot has two textures: slot 0 uses 0 or 1, slot 1 uses 2 or 3, slot 2 uses 4 or
            // 5. The chosen slot gets the even index and the others get the odd one. Here slot 0
            // gets 0.
            SetControlTexture(0, 3, 5);

        } else if (i == 1) {
            RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.Gyro;
            PlayerPrefs.SetInt("ControlSelected", 1);
            SetControlTexture(1, 2, 5);

        } else {
            RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.TouchScreen;
            PlayerPrefs.SetInt("ControlSelected", 2);
            SetControlTexture(1, 3, 4);

        }
    }

    public void OnSoundClick() {

        UIManagerPlayArea.Instance.ClickSoundPlay();

        // SoundSelected is 0 for sound on, which is also what an unsaved key returns. The click
        // flips the value and swaps which icon is shown.
        if (PlayerPrefs.GetInt("SoundSelected") == 0) {

            PlayerPrefs.SetInt("SoundSelected", 1);
            soundOnTexture.gameObject.SetActive(false);
            soundOffTexture.gameObject.SetActive(true);
            // BGSound may be absent in this scene, so music is toggled only when an instance
            // exists.
            if (BGSound.Instance != null) {
                BGSound.Instance.Stop_BG_Music();
            }

        } else {
            PlayerPrefs.SetInt("SoundSelected", 0);
            soundOnTexture.gameObject.SetActive(true);
            soundOffTexture.gameObject.SetActive(false);
            if (BGSound.Instance != null) {
                BGSound.Instance.Play_BG_Music();
            }

        }
    }

    void SetControlTexture(int stNo, int ttNo, int btNo) {

        controlRawImage[0].texture = controlTexture[stNo];
        controlRawImage[1].texture = controlTexture[ttNo];
        controlRawImage[2].texture = controlTexture[btNo];
    }

    void ControlCheck() {
        // Replays the saved choice through OnControlClick, which also plays the click sound and
        // saves the value again. With nothing saved, steering wheel is used.
        OnControlClick(PlayerPrefs.GetInt("ControlSelected"));
    }

    void SoundCheck() {
        if (PlayerPrefs.GetInt("SoundSelected") == 0) {
            soundOnTexture.gameObject.SetActive(true);
            soundOffTexture.gameObject.SetActive(false);
        } else {
            soundOnTexture.gameObject.SetActive(false);
            soundOffTexture.gameObject.SetActive(true);
        }
    }

    IEnumerator PauseAnimationWait() {
        yield return new WaitWhile(() => UIManagerPlayArea.Instance.playAreaAlertAnimation.IsPlaying("PauseOut"));
        // The gameplay panel opens before the pause panel closes, once "PauseOut" has stopped.
        UIManagerPlayArea.Instance.gamePlayPanel.Open();
        UIManagerPlayArea.Instance.pausePanel.Close();
    }


}
