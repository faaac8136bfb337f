/*
 * Holds the play area's panels, registers itself as the static Instance on Start, picks a quality
 * level by device model and starts background music when sound is on. GetLife and GetTime resume a
 * stopped run by switching back to the gameplay panel, restoring life or time, and giving driving
 * control back through GameManager.
 */
using UnityEngine;
using Constants;

public class UIManagerPlayArea : MonoBehaviour
{
	public GamePanel gamePlayPanel;
	public GameOverPanel gameOverPanel;
	public LoadPanel goodsLoadPanel;
	public GameCrashPanel gameCrashPanel;
	public TimeOverPanel timeOverPanel;
	public PausePanel pausePanel;
	public LevelCompletePanel levelCompletePanel;
	public LevelCompletePanelFree levelCompletePanelFree;
	public MissionPanel messagePanel;
	public NoInternetPanel noInternetPanel;
	public TryAgainPanel tryAgainPanel;
	public RateUsPanel rateUsPanel;
	public Animation playAreaAlertAnimation;

	[SerializeField]
	public static UIManagerPlayArea Instance;

	GameObject GoAds;
	GoogleMobileAdsDemoScript GMADS;

	void Start()
	{
		// Instance is set in Start, not Awake, so it is null for scripts reading it earlier in the
		// first frame.
		Instance = this;

		// Any device model containing "iPad" gets quality level 0, and every other model gets 3.
		if (SystemInfo.deviceModel.Contains("iPad"))
		{
			QualitySettings.SetQualityLevel(0);
			Debug.Log("Ipad");
		}
		else
		{
			QualitySettings.SetQualityLevel(3);
			Debug.Log("Iphone");
		}
		// A stored 0 means sound is on, and GetInt returns 0 for a missing key, so sound starts
		// enabled.
		if (UnityEngine.PlayerPrefs.GetInt("SoundSelected") == 0 && BGSound.Instance != null)
		{
			BGSound.Instance.Play_BG_Music();
			BGSound.Instance.Stop_BG_Sound();
		}
	}
	
	public void ClickSoundPlay()
	{
		if (UnityEngine.PlayerPrefs.GetInt("SoundSelected") == 0 && BGSound.Instance != null)
		{
			BGSound.Instance.BT_Sound_Effect();
		}
	}

	/// <summary>
	/// Continues the run after a crash or lost cargo with the life bar half full (0.5) and gives
	/// driving control back.
	/// </summary>
	public void GetLife()
	{
		MyExtension.Open(gamePlayPanel);
		MyExtension.Close(gameCrashPanel); 
		MyExtension.Close(gameOverPanel);
		gamePlayPanel.lifeFillImage.fillAmount = 0.5f;
		GameManager.Instance.IsGameStart = true;
		GameManager.Instance.RCCV3.canControl = true;
		GameManager.Instance.RCCV3.KillOrStartEngine();
	}

	public void GetTime()
	{
		MyExtension.Open(gamePlayPanel);
		MyExtension.Close(timeOverPanel);
		// Gives the player a fresh 60 on the timer instead of adding to what is left.
		GameManager.Instance.timerCounter = 60;
		GameManager.Instance.IsGameStart = true;
		GameManager.Instance.RCCV3.canControl = true;
		GameManager.Instance.RCCV3.KillOrStartEngine();
	}
}
