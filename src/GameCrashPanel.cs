/*
 * Buttons of the crash screen: Home loads the Splash scene and requests an interstitial ad, Retry
 * reloads through the Load scene, and Get Chance requests a rewarded ad with RewordType 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameCrashPanel : Singleton<GameCrashPanel> 
{
   
	public void OnHomeButtonClick()
	{
		UIManagerPlayArea.Instance.ClickSoundPlay();

		SceneManager.LoadScene ("Splash");

		GoogleMobileAdsDemoScript.Instance.Show_I ();
	}

	public void OnRetryButtonClick()
	{
		UIManagerPlayArea.Instance.ClickSoundPlay();

		SceneManager.LoadScene ("Load");

	}

	public void OnGetChanceClick()
	{
		UIManagerPlayArea.Instance.ClickSoundPlay();

		GoogleMobileAdsDemoScript.Instance.Show_R();
		PlayerPrefs.SetInt ("RewordType", 2);
	}

}
