/*
 * Shows and credits the level reward each time the completion panel is enabled. The level number
 * picks one of six five-level bands, each with a base reward and a per-collision penalty. The
 * reward, which never drops below zero, is added to TotalEarnedMoney in PlayerPrefs, and the star
 * images are set from the level's stored star count. A coroutine fills in the total distance and
 * best time shortly afterwards, and the double-money buttons request a rewarded ad and later
 * credit the reward once more.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelCompletePanel : Singleton<LevelCompletePanel> 
{
	public Text timeText;
	public Text bestTimeText; 
	public Text moneyText;
	public Text collisionText;
	public Text earnedMoneyText;
	public Text distanceTravelledText;
	public Text totalDistanceTravveledText;
	public RawImage[] starImage;
	public Texture[] star_Tex;
    
	public bool oneTime;

	/// <summary>
	/// These are the per-collision penalties for each band. Each is one tenth of the matching base
	/// below, so ten collisions use up the whole reward in any band.
	/// </summary>
	private int cutMoney1 = 10;
	private int cutMoney2 = 20;
	private int cutMoney3 = 30;
	private int cutMoney4 = 40;
	private int cutMoney5 = 50;
	private int cutMoney6 = 60;

	private int Money1 = 100;
	private int Money2 = 200;
	private int Money3 = 300;
	private int Money4 = 400;
	private int Money5 = 500;
	private int Money6 = 600;

	private int totalCut;
	private int FinalMoney;

	public System.TimeSpan timeSpan;

	void OnEnable()
	{
		if (GameManager.Instance != null)
		{
			// Levels outside 1 to 30 match no band: nothing is shown or credited, and FinalMoney
			// keeps its value from an earlier enable.
			if (GameManager.Instance.LevelNo >= 1 && GameManager.Instance.LevelNo <= 5) 
			{
				moneyText.text = Money1 + "$";
				// Reward is base minus penalty times collisions, e.g. level 7 with 3 collisions
				// pays 200 - 20*3 = 140; from 10 collisions on it pays nothing.
				totalCut = Mathf.Min(cutMoney1 * GameManager.Instance.totalCollision, Money1);
				earnedMoneyText.text = (Money1 - totalCut).ToString ();
				FinalMoney = Money1 - totalCut;
				PlayerPrefs.SetInt ("TotalEarnedMoney",PlayerPrefs.GetInt ("TotalEarnedMoney") + FinalMoney);
			} 
			else if (GameManager.Instance.LevelNo >= 6 && GameManager.Instance.LevelNo <= 10) 
			{
				moneyText.text = Money2 + "$";
				totalCut = Mathf.Min(cutMoney2 * GameManager.Instance.totalCollision, Money2);
				earnedMoneyText.text = (Money2 - totalCut).ToString ();
				FinalMoney = Money2 - totalCut;
				PlayerPrefs.SetInt ("TotalEarnedMoney",PlayerPrefs.GetInt ("TotalEarnedMoney") + FinalMoney);
			} 
			else if (GameManager.Instance.LevelNo >= 11 && GameManager.Instance.LevelNo <= 15) 
			{
				moneyText.text = Money3 + "$";
				// Level 12 with 4 collisions falls in this band: min(30 * 4, 300) = 120, so 180 is
				// shown and credited.
				totalCut = Mathf.Min(cutMoney3 * GameManager.Instance.totalCollision, Money3);
				earnedMoneyText.text = (Money3 - totalCut).ToString ();
				FinalMoney = Money3 - totalCut;
				PlayerPrefs.SetInt ("TotalEarnedMoney",PlayerPrefs.GetInt ("TotalEarnedMoney") + FinalMoney);
			} 
			else if (GameManager.Instance.LevelNo >= 16 && GameManager.Instance.LevelNo <= 20) 
			{
				moneyText.text = Money4 + "$";
				totalCut = Mathf.Min(cutMoney4 * GameManager.Instance.totalCollision, Money4);
				earnedMoneyText.text = (Money4 - totalCut).ToString ();
				FinalMoney = Money4 - totalCut;
				PlayerPrefs.SetInt ("TotalEarnedMoney",PlayerPrefs.GetInt ("TotalEarnedMoney") + FinalMoney);
			} 
			else if (GameManager.Instance.LevelNo >= 21 && GameManager.Instance.LevelNo <= 25) 
			{
				moneyText.text = Money5 + "$";
				totalCut = Mathf.Min(cutMoney5 * GameManager.Instance.totalCollision, Money5);
				earnedMoneyText.text = (Money5 - totalCut).ToString ();
				FinalMoney = Money5 - totalCut;
				PlayerPrefs.SetInt ("TotalEarnedMoney", PlayerPrefs.GetInt ("TotalEarnedMoney") + FinalMoney);
			} 
			else if (GameManager.Instance.LevelNo >= 26 && GameManager.Instance.LevelNo <= 30) 
			{
				moneyText.text = Money6 + "$";
				totalCut = Mathf.Min(cutMoney6 * GameManager.Instance.totalCollision, Money6);
				earnedMoneyText.text = (Money6 - totalCut).ToString ();
				FinalMoney = Money6 - totalCut;
				PlayerPrefs.SetInt ("TotalEarnedMoney", PlayerPrefs.GetInt ("TotalEarnedMoney") + FinalMoney);
			}

			StartCoroutine ("TrveledCall");
	
			// A star count n from 1 to 3 gives the first n images star_Tex[0] and the rest
			// star_Tex[1]. Any other value, including an unset key, leaves the images untouched.
			if (PlayerPrefs.GetInt ("LevelStar" + GameManager.Instance.LevelNo) == 1) 
			{
				starImage [0].texture = star_Tex [0];
				starImage [1].texture = star_Tex [1];
				starImage [2].texture = star_Tex [1];
			} 
			else if (PlayerPrefs.GetInt ("LevelStar" + GameManager.Instance.LevelNo) == 2) 
			{
				starImage [0].texture = star_Tex [0];
				starImage [1].texture = star_Tex [0];
				starImage [2].texture = star_Tex [1];
			} 
			else if (PlayerPrefs.GetInt ("LevelStar" + GameManager.Instance.LevelNo) == 3) 
			{
				starImage [0].texture = star_Tex [0];
				starImage [1].texture = star_Tex [0];
				starImage [2].texture = star_Tex [0];
			}
		}

	}

	public void OnHomeButtonClick()
	{
		UIManagerPlayArea.Instance.ClickSoundPlay();

		SceneManager.LoadScene ("Splash");

		// LoadScene takes effect on a later frame, so the ad request and the RateClick write below
		// still run.
		GoogleMobileAdsDemoScript.Instance.Show_I ();

		PlayerPrefs.SetInt ("RateClick", 1);
	}

	public void OnRetryButtonClick()
	{
		UIManagerPlayArea.Instance.ClickSoundPlay();

		SceneManager.LoadScene ("Load");

	}

	public void OnNextButtonClick()
	{
		UIManagerPlayArea.Instance.ClickSoundPlay();
		// Advances the stored level; past 25, as on the level screen, a random level 1 to 24 is played.
		PlayerPrefs.SetInt ("LevelNo", PlayerPrefs.GetInt ("LevelNo") < 25 ? PlayerPrefs.GetInt ("LevelNo") + 1 : Random.Range (1, 25));
		SceneManager.LoadScene ("Load");
	}

	public void DoubleMoneyClick()
	{
		UIManagerPlayArea.Instance.ClickSoundPlay();
		GoogleMobileAdsDemoScript.Instance.Show_R ();
		PlayerPrefs.SetInt ("RewordType", 4);
	}

	public void GetDoubleMoneyComplete()
	{
		// OnEnable already credited FinalMoney once, so adding it again doubles the total credit:
		// with 180 earned, 360 is shown and 180 more is added.
		earnedMoneyText.text = (FinalMoney * 2).ToString();
		PlayerPrefs.SetInt ("TotalEarnedMoney",PlayerPrefs.GetInt ("TotalEarnedMoney") + FinalMoney);
	}

	IEnumerator TrveledCall()
	{
		yield return new WaitForSeconds (0.2f);
		// F2 rounds to two decimals, so 3.14159 shows as "3.14".
		totalDistanceTravveledText.text = PlayerPrefs.GetFloat ("TotalTravelled").ToString ("F2");
		timeSpan = System.TimeSpan.FromSeconds(PlayerPrefs.GetFloat ("LevelTime" + GameManager.Instance.LevelNo));
		// Only the minutes and seconds components are printed. 125.7 s shows "02:05", and 3725 s
		// also shows "02:05" because the hour is dropped.
		bestTimeText.text = timeSpan.Minutes.ToString("00") + ":" + timeSpan.Seconds.ToString("00");
	}
}
