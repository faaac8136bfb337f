/*
 * Grants coins from the free-coin screen. Each of the three social buttons opens a page when a
 * network is reachable, stores its own flag in PlayerPrefs, adds 300 to TotalEarnedMoney and
 * refreshes the truck screen's money text. SocialBut reads those flags to disable claimed buttons,
 * both on Start and after each claim. WatchAd only records RewordType 2 and requests a rewarded
 * ad, crediting nothing itself. With no network, the online actions open the no-internet panel
 * instead.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

// 1 fb
// 2 insta
// 3 youtube

public class FreeCoinPanel : Singleton<FreeCoinPanel> 
{

    
	/// <summary>
	/// Indexed 0 to 2 in the order SocialBut checks the flags; a button's first child is hidden
	/// once its reward is claimed.
	/// </summary>
	public Button[] socialButton;

	void Start()
    {
		SocialBut ();
	}

	public void BackButton()
	{
		UIManager.Instance.ClickSoundPlay();

		UIManager.Instance.uiAnimationClip.Play ("FreeCoinClose");

		// The coroutine is started by name, so this string must stay equal to the FreeCoinClose
		// method below.
		StartCoroutine ("FreeCoinClose");

	}


	public void FacebookLike()
	{
		UIManager.Instance.ClickSoundPlay();

		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			UIManager.Instance.uiAnimationClip.Play ("NoInternetOpen");
			UIManager.Instance.noInternetPanel.Open ();
		}
		else
		{
			if (CheckPackageAppIsPresent ("com.facebook.katana"))
				Application.OpenURL ("fb://page/000000000000000");
			else
				Application.OpenURL ("https://www.facebook.com/ExampleGamesPage/");

			PlayerPrefs.SetInt ("FacebookLike", 1);
			// The flag is set and SocialBut is called before the credit, so the button is already
			// non-interactable when the 300 is added.
			SocialBut ();
			PlayerPrefs.SetInt ("TotalEarnedMoney", PlayerPrefs.GetInt ("TotalEarnedMoney") + 300);

			// The "#,#" format groups thousands, so 1300 shows as "1,300" with the culture's
			// separator; a total of 0 would print as an empty string.
			UIManager.Instance.selectTruck.moneyText.text = PlayerPrefs.GetInt ("TotalEarnedMoney").ToString ("#,#");
		}

	}

	/// <summary>
	/// Asks the Android package manager for every installed package and compares each name with the
	/// given one. It returns true at the first match and false once the list is exhausted.
	/// </summary>
	private bool CheckPackageAppIsPresent(string package)
	{
		AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");

		AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject> ("getPackageManager");
		AndroidJavaObject appList = packageManager.Call<AndroidJavaObject> ("getInstalledPackages", 0);
		int num = appList.Call<int> ("size");
		for (int i = 0; i < num; i++)
		{
			AndroidJavaObject appInfo = appList.Call<AndroidJavaObject> ("get", i);
			string packageName = appInfo.Get<string> ("packageName");
			if (packageName.CompareTo (package) == 0)
			{
				return true;
			}
		}
		return false;
	}

	public void InstagramFollow()
	{
		UIManager.Instance.ClickSoundPlay();

		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			UIManager.Instance.uiAnimationClip.Play ("NoInternetOpen");
			UIManager.Instance.noInternetPanel.Open ();
		}
		else
		{
			Application.OpenURL ("https://www.instagram.com/examplegamespage/");
			PlayerPrefs.SetInt ("InstagramFollow", 1);
			SocialBut ();
			PlayerPrefs.SetInt ("TotalEarnedMoney", PlayerPrefs.GetInt ("TotalEarnedMoney") + 300);
			UIManager.Instance.selectTruck.moneyText.text = PlayerPrefs.GetInt ("TotalEarnedMoney").ToString ("#,#");
		}
	}

	public void YoutubeSubscribe()
	{
		UIManager.Instance.ClickSoundPlay();
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			UIManager.Instance.uiAnimationClip.Play ("NoInternetOpen");
			UIManager.Instance.noInternetPanel.Open ();
		}
		else
		{
			Application.OpenURL ("https://www.youtube.com/channel/YOUR_CHANNEL_ID");
			PlayerPrefs.SetInt ("YoutubeSubscribe", 1);
			SocialBut ();
			PlayerPrefs.SetInt ("TotalEarnedMoney", PlayerPrefs.GetInt ("TotalEarnedMoney") + 300);
			UIManager.Instance.selectTruck.moneyText.text = PlayerPrefs.GetInt ("TotalEarnedMoney").ToString ("#,#");
		}
	}

	public void WatchAd()
	{
		UIManager.Instance.ClickSoundPlay();

		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			UIManager.Instance.uiAnimationClip.Play ("NoInternetOpen");
			UIManager.Instance.noInternetPanel.Open ();
		}
		else
		{
			// RewordType 2 is stored before the ad is shown; this method credits nothing itself.
			PlayerPrefs.SetInt ("RewordType", 2);

			GoogleMobileAdsDemoScript.Instance.Show_R ();
		
			GoogleMobileAdsDemoScript.Instance.LogEvent ("Ad", "Clicked", "Clicked to Watch Ad", 1);

		}
	}

	public void EarnMoney50()
	{
		UIManager.Instance.ClickSoundPlay();
		PlayerPrefs.SetInt ("TotalEarnedMoney", PlayerPrefs.GetInt ("TotalEarnedMoney") + 50);
		// Plain ToString gives no thousands grouping, unlike the social rewards: 1250 shows as
		// "1250".
		UIManager.Instance.selectTruck.moneyText.text = PlayerPrefs.GetInt ("TotalEarnedMoney").ToString ();
	}

	/// <summary>
	/// A flag equal to 1 disables its button; 0, including a missing key, leaves the button as it
	/// is, so no button is ever re-enabled here.
	/// </summary>
	public void SocialBut()
	{
		if (PlayerPrefs.GetInt ("FacebookLike") == 1) 
		{
			socialButton [0].interactable = false;
			socialButton [0].transform.GetChild (0).gameObject.SetActive (false);
		}

		if (PlayerPrefs.GetInt ("InstagramFollow") == 1) 
		{
			socialButton [1].interactable = false;
			socialButton [1].transform.GetChild (0).gameObject.SetActive (false);
		}

		if (PlayerPrefs.GetInt ("YoutubeSubscribe") == 1) 
		{
			socialButton [2].interactable = false;
			socialButton [2].transform.GetChild (0).gameObject.SetActive (false);
		}

	}

	IEnumerator FreeCoinClose()
	{
		yield return new WaitWhile (() => UIManager.Instance.uiAnimationClip.IsPlaying ("FreeCoinClose"));

		UIManager.Instance.FreeCoinPanel.Close ();
	}
}
