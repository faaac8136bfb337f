/*
 * Buttons of the game-over screen, matching the crash screen: restart loads the Load scene, Home
 * loads Splash and requests an interstitial ad, and GetChanceClick requests a rewarded ad with
 * RewordType 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOverPanel : Singleton<GameOverPanel> 
{

	void Start()
	{
		
	}

	public void RestartClick()
	{
		UIManagerPlayArea.Instance.ClickSoundPlay();

		SceneManager.LoadScene ("Load");

	}

	public void OnHomeButtonClick()
	{
		
		UIManagerPlayArea.Instance.ClickSoundPlay();

		SceneManager.LoadScene ("Splash");

		GoogleMobileAdsDemoScript.Instance.Show_I ();
	}
	public void GetChanceClick()
	{
		UIManagerPlayArea.Instance.ClickSoundPlay();

		GoogleMobileAdsDemoScript.Instance.Show_R ();
		PlayerPrefs.SetInt ("RewordType", 2);
	}

}
