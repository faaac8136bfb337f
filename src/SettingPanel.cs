/*
 * Handles the settings panel. Picking a steering mode writes it to RCC_Settings and to the
 * "ControlSelected" pref and swaps the textures on the three control buttons. The sound toggle
 * flips "SoundSelected" and stops or plays background sound. Start applies the saved mode on every
 * load, after forcing mode 0 on first launch. Closing plays SettingClose, and a coroutine closes
 * the panel once the clip ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SettingPanel : Singleton<SettingPanel>
{
    public RawImage[] controlRawImage;


    public Texture[] controlTexture;

    public RawImage soundOn, soundOff;
    // Use this for initialization
    void Start()
    {
        // A missing key reads 0, so this runs once; the nonzero marker stops later runs.
        if (PlayerPrefs.GetInt("OneTimeCall") == 0)
        {
            OnControlClick(0);
            PlayerPrefs.SetInt("OneTimeCall", 123);
        }

        ControlCheck();
    }

    public void OnSettingClose()
    {
        UIManager.Instance.ClickSoundPlay();
        UIManager.Instance.uiAnimationClip.Play("SettingClose");
        StartCoroutine("SettingAnimationWait");
    }

    /// <summary>
    /// Any value other than 0 or 1 falls through to TouchScreen. Each branch passes three texture
    /// indexes, one per button; for example, mode 1 uses 1, 2 and 5.
    /// </summary>
    public void OnControlClick(int i)
    {
        UIManager.Instance.ClickSoundPlay();
        if (i == 0)
        {
            RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.SteeringWheel;
            PlayerPrefs.SetInt("ControlSelected", 0);
            SetControlTexture(0, 3, 5);
        }
        else if (i == 1)
        {
            RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.Gyro;
            PlayerPrefs.SetInt("ControlSelected", 1);
            SetControlTexture(1, 2, 5);
        }
        else
        {
            RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.TouchScreen;
            PlayerPrefs.SetInt("ControlSelected", 2);
            SetControlTexture(1, 3, 4);
        }
    }

    /// <summary>
    /// A missing key reads 0 and counts as sound on, so the first click turns it off.
    /// </summary>
    public void OnSoundClick()
    {
        UIManager.Instance.ClickSoundPlay();
        if (PlayerPrefs.GetInt("SoundSelected") == 0)
        {
            PlayerPrefs.SetInt("SoundSelected", 1);
            soundOn.gameObject.SetActive(false);
            soundOff.gameObject.SetActive(true);
            BGSound.Instance.Stop_BG_Sound();
        }
        else
        {
            PlayerPrefs.SetInt("SoundSelected", 0);
            soundOn.gameObject.SetActive(true);
            soundOff.gameObject.SetActive(false);
            BGSound.Instance.Play_BG_Sound();
        }
    }

    /// <summary>
    /// controlTexture needs at least six entries because index 5 is used.
    /// </summary>
    void SetControlTexture(int stNo, int ttNo, int btNo)
    {
        controlRawImage[0].texture = controlTexture[stNo];
        controlRawImage[1].texture = controlTexture[ttNo];
        controlRawImage[2].texture = controlTexture[btNo];
    }

    void ControlCheck()
    {
        OnControlClick(PlayerPrefs.GetInt("ControlSelected"));
    }
    void SoundCheck()
    {
        Debug.Log(PlayerPrefs.GetInt("SoundSelected"));
    }

    IEnumerator SettingAnimationWait()
    {
        yield return new WaitWhile(() => UIManager.Instance.uiAnimationClip.IsPlaying("SettingClose"));
        MyExtension.Close(UIManager.Instance.settingPanel);
    }
}
