/*
 * Handles the time-over buttons: home loads the Splash scene and calls Show_I, retry reloads
 * through the Load scene, and the chance button calls Show_R and stores 3 under "RewordType".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TimeOverPanel : Singleton<TimeOverPanel>
{
    public void OnHomeButtonClick()
    {
        UIManagerPlayArea.Instance.ClickSoundPlay();
        SceneManager.LoadScene("Splash");
        GoogleMobileAdsDemoScript.Instance.Show_I();
    }
    public void OnRetryButtonClick()
    {
        UIManagerPlayArea.Instance.ClickSoundPlay();
        SceneManager.LoadScene("Load");
    }
    public void OnGetChanceClick()
    {
        UIManagerPlayArea.Instance.ClickSoundPlay();
        GoogleMobileAdsDemoScript.Instance.Show_R();
        PlayerPrefs.SetInt("RewordType", 3);
    }
}
