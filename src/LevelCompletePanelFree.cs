/*
 * Free-mode counterpart of the completion panel: on each enable it credits a band reward judged by
 * time instead of collisions. The elapsed timerCounter is compared with the level's entry in
 * levelWiseTime. Within the limit the full base is paid; above it a time-based cut is taken. The
 * result is added to TotalEarnedMoney in PlayerPrefs. The navigation and double-money buttons work
 * as on the other panel, but with RewordType 5.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelCompletePanelFree : Singleton<LevelCompletePanelFree> 
{
	public Text pointText;
	public Text pointTotalText;
	public Text earnedMoneyText;
	public Text distanceTravelledText;
	public Text totalDistanceTravveledText;

	public bool oneTime;

	/// <summary>
	/// This is the cut per elapsed second, the same 0.3 in every band, unlike the per-collision
	/// penalties of the other panel.
	/// </summary>
	private float cutMoney1 = 0.3f;
	private float cutMoney2 = 0.3f;
	private float cutMoney3 = 0.3f;
	private float cutMoney4 = 0.3f;
	private float cutMoney5 = 0.3f;
	private float cutMoney6 = 0.3f;

	/// <summary>
	/// Base rewards for the six five-level bands, paid in full when the level is finished within
	/// its time limit.
	/// </summary>
	private int Money1 = 100;
	private int Money2 = 200;
	private int Money3 = 300;
	private int Money4 = 400;
	private int Money5 = 500;
	private int Money6 = 600;

	private int totalCut;
	private int FinalMoney;

	public System.TimeSpan timeSpan;

	void Start()
	{
		 
	}

	void Update()
	{
		
	}

	void OnEnable()
	{
		if (GameManager.Instance != null) 
		{
			// Levels outside 1 to 30 credit nothing and leave FinalMoney as it was after an
			// earlier enable.
			if (GameManager.Instance.LevelNo >= 1 && GameManager.Instance.LevelNo <= 5) 
			{
				// levelWiseTime is indexed from 0, so level n reads entry n - 1. Because the test
				// is strict, a time equal to the limit still counts as within it.
				if (GameManager.Instance.timerCounter > GameManager.Instance.levelWiseTime [GameManager.Instance.LevelNo - 1]) 
				{
					// Over the limit the whole elapsed time is charged, not just the overrun: 250
					// seconds in band one pays 100 - (int)75 = 25, and from about 333 seconds on it
					// pays nothing.
					totalCut = Mathf.Min((int)(cutMoney1 * GameManager.Instance.timerCounter), Money1);
					earnedMoneyText.text = (Money1 - totalCut).ToString ();
					FinalMoney = Money1 - totalCut;
					PlayerPrefs.SetInt ("TotalEarnedMoney",PlayerPrefs.GetInt ("TotalEarnedMoney") + FinalMoney);
				}
				else
				{
					// The full reward is shown with a " $ " suffix, while the reduced reward in
					// the branch above is shown as a bare number.
					earnedMoneyText.text = Money1 + " $ ";
					FinalMoney = Money1;
					PlayerPrefs.SetInt ("TotalEarnedMoney",PlayerPrefs.GetInt ("TotalEarnedMoney") + FinalMoney);
				}
			} 
			else if (GameManager.Instance.LevelNo >= 6 && GameManager.Instance.LevelNo <= 10) 
			{
				if (GameManager.Instance.timerCounter > GameManager.Instance.levelWiseTime [GameManager.Instance.LevelNo - 1]) 
				{
					totalCut = Mathf.Min((int)(cutMoney2 * GameManager.Instance.timerCounter), Money2);
					earnedMoneyText.text = (Money2 - totalCut).ToString ();
					FinalMoney = Money2 - totalCut;
					PlayerPrefs.SetInt ("TotalEarnedMoney",PlayerPrefs.GetInt ("TotalEarnedMoney") + FinalMoney);
				}
				else
				{
					earnedMoneyText.text = Money2 + " $ ";
					FinalMoney = Money2;
					PlayerPrefs.SetInt ("TotalEarnedMoney",PlayerPrefs.GetInt ("TotalEarnedMoney") + FinalMoney);
				}
			} 
			else if (GameManager.Instance.LevelNo >= 11 && GameManager.Instance.LevelNo <= 15) 
			{
				if (GameManager.Instance.timerCounter > GameManager.Instance.levelWiseTime [GameManager.Instance.LevelNo - 1]) 
				{
					totalCut = Mathf.Min((int)(cutMoney3 * GameManager.Instance.timerCounter), Money3);
					earnedMoneyText.text = (Money3 - totalCut).ToString ();
					FinalMoney = Money3 - totalCut;
					PlayerPrefs.SetInt ("TotalEarnedMoney",PlayerPrefs.GetInt ("TotalEarnedMoney") + FinalMoney);
				}
				else
				{
					earnedMoneyText.text = Money3 + " $ ";
					FinalMoney = Money3;
					PlayerPrefs.SetInt ("TotalEarnedMoney",PlayerPrefs.GetInt ("TotalEarnedMoney") + FinalMoney);
				}
			} 
			else if (GameManager.Instance.LevelNo >= 16 && GameManager.Instance.LevelNo <= 20) 
			{
				if (GameManager.Instance.timerCounter > GameManager.Instance.levelWiseTime [GameManager.Instance.LevelNo - 1]) 
				{
					totalCut = Mathf.Min((int)(cutMoney4 * GameManager.Instance.timerCounter), Money4);
					earnedMoneyText.text = (Money4 - totalCut).ToString ();
					FinalMoney = Money4 - totalCut;
					PlayerPrefs.SetInt ("TotalEarnedMoney",PlayerPrefs.GetInt ("TotalEarnedMoney") + FinalMoney);
				}
				else
				{
					earnedMoneyText.text = Money4 + " $ ";
					FinalMoney = Money4;
					PlayerPrefs.SetInt ("TotalEarnedMoney", PlayerPrefs.GetInt ("TotalEarnedMoney") + FinalMoney);
				}
			} 
			else if (GameManager.Instance.LevelNo >= 21 && GameManager.Instance.LevelNo <= 25) 
			{
				if (GameManager.Instance.timerCounter > GameManager.Instance.levelWiseTime [GameManager.Instance.LevelNo - 1]) 
				{
					// Band five example: 1000 seconds over the limit gives a cut of (int)300 = 300
					// and pays 200. At 2000 seconds the cut is capped at 500 and nothing is paid.
					totalCut = Mathf.Min((int)(cutMoney5 * GameManager.Instance.timerCounter), Money5);
					earnedMoneyText.text = (Money5 - totalCut).ToString ();
					FinalMoney = Money5 - totalCut;
					PlayerPrefs.SetInt ("TotalEarnedMoney", PlayerPrefs.GetInt ("TotalEarnedMoney") + FinalMoney);
				}
				else
				{
					earnedMoneyText.text = Money5 + " $ ";
					FinalMoney = Money5;
					PlayerPrefs.SetInt ("TotalEarnedMoney", PlayerPrefs.GetInt ("TotalEarnedMoney") + FinalMoney);
				}
			} 
			else if (GameManager.Instance.LevelNo >= 26 && GameManager.Instance.LevelNo <= 30) 
			{

				if (GameManager.Instance.timerCounter > GameManager.Instance.levelWiseTime [GameManager.Instance.LevelNo - 1]) 
				{
					totalCut = Mathf.Min((int)(cutMoney6 * GameManager.Instance.timerCounter), Money6);
					earnedMoneyText.text = (Money6 - totalCut).ToString ();
					FinalMoney = Money6 - totalCut;
					PlayerPrefs.SetInt ("TotalEarnedMoney", PlayerPrefs.GetInt ("TotalEarnedMoney") + FinalMoney);
				}
				else
				{
					earnedMoneyText.text = Money6 + " $ ";
					FinalMoney = Money6 ;
					PlayerPrefs.SetInt ("TotalEarnedMoney", PlayerPrefs.GetInt ("TotalEarnedMoney") + FinalMoney);
				}
			}

			StartCoroutine ("TrveledCall");
		}

	}

	public void OnHomeButtonClick()
	{
		UIManagerPlayArea.Instance.ClickSoundPlay();

		SceneManager.LoadScene ("Splash");

		// LoadScene takes effect on a later frame, so the interstitial request and the RateClick
		// write still run.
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
		// Unlike LevelCompletePanel, the stored level is always incremented by one, with no random
		// pick.
		PlayerPrefs.SetInt ("LevelNo", PlayerPrefs.GetInt ("LevelNo") + 1);
		SceneManager.LoadScene ("Load");
	}

	public void DoubleMoneyClick()
	{
		UIManagerPlayArea.Instance.ClickSoundPlay();
		GoogleMobileAdsDemoScript.Instance.Show_R ();
		PlayerPrefs.SetInt ("RewordType", 5);
	}

	public void GetDoubleMoneyComplete()
	{
		// OnEnable already credited FinalMoney once, so this second credit doubles the total: a
		// reduced reward of 80 shows 160 and adds 80 more.
		earnedMoneyText.text = (FinalMoney * 2).ToString();
		PlayerPrefs.SetInt ("TotalEarnedMoney",PlayerPrefs.GetInt ("TotalEarnedMoney") + FinalMoney);
	}

	IEnumerator TrveledCall()
	{
		// Waits 0.2 seconds of scaled time before reading TotalTravelled; only the total distance
		// is filled in here, formatted to two decimals.
		yield return new WaitForSeconds (0.2f);
		totalDistanceTravveledText.text = PlayerPrefs.GetFloat ("TotalTravelled").ToString ("F2");
	}
}
