/*
 * Drives the in-game HUD. On enable it logs the screen when an ads instance exists, shows the
 * stored level number and loads the saved control type, which the control button then cycles and
 * saves. Pausing opens the pause panel and freezes time only after its PauseIn animation ends.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GamePanel : Singleton<GamePanel> 
{
	public Text levelNo;
	public Text txtScore;
	public Text txtTotalChips;
	public Transform movingObj;
	public Image lifeFillImage;
	int controlType;

	void OnEnable () 
	{
		if (GoogleMobileAdsDemoScript.Instance != null) 
		{
			GoogleMobileAdsDemoScript.Instance.LogScreen ("Playarea_Screen");
		}

		levelNo.text = PlayerPrefs.GetInt ("LevelNo").ToString ();
		controlType = PlayerPrefs.GetInt ("ControlSelected");
	}

	void Update ()
	{
		// The Return key calls Utility.MoveObject with movingObj, the point (1000, 1000, 1000) and
		// 3.
		if(Input.GetKeyDown(KeyCode.Return))
		{
			Utility.Instance.MoveObject (movingObj, Vector3.one * 1000f, 3f);
		}
	}
    
	public void OnEndGameButtonTap()
	{
		
	}

	public void OnDisplayMessageButtonTap()
	{
		
	}

	public void OnPauseClick()
	{
		// Time runs at normal speed while PauseIn plays; FreezeAfterPauseIn sets the time scale to
		// 0 only once that animation has stopped.
		Time.timeScale = 1f;

		UIManagerPlayArea.Instance.ClickSoundPlay();

		UIManagerPlayArea.Instance.pausePanel.Open();
        
		UIManagerPlayArea.Instance.playAreaAlertAnimation.Play ("PauseIn");

		StartCoroutine ("FreezeAfterPauseIn");

	}
	public void OnControlClick()
	{
		// Cycles 0 → 1 → 2 → 0. A stored value above 2 also wraps to 0, so 5 gives 0, the steering
		// wheel.
		if (controlType < 2) 
		{
			controlType++;
		} 
		else 
		{
			controlType = 0;
		}

		if (controlType == 0) 
		{
			RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.SteeringWheel;
			PlayerPrefs.SetInt ("ControlSelected", 0);
		} 
		else if (controlType == 1) 
		{
			RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.Gyro;
			PlayerPrefs.SetInt ("ControlSelected", 1);
		}
		else 
		{
			RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.TouchScreen;
			PlayerPrefs.SetInt ("ControlSelected", 2);
		}
	}
    
	private void OnNegativeResponse()
	{
		Debug.Log("CONFIRMATION - Negative response received");
	}

	IEnumerator FreezeAfterPauseIn()
	{
		yield return new WaitWhile (() => UIManagerPlayArea.Instance.playAreaAlertAnimation.IsPlaying ("PauseIn"));

		Time.timeScale = 0f;
	}

}
