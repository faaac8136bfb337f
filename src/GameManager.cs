/*
 * Runs one driving session of a truck game. Awake spawns the chosen truck from saved preferences,
 * and Start branches on the saved mode: mode 1 goes to LevelMode (timed countdown with
 * checkpoints) and any other value goes to FreeMode (a random level where time counts up and
 * points build). Both setups place the truck and trailer from per-level arrays indexed by LevelNo
 * - 1, instantiate prefabs from Resources by level number, collect checkpoints into Children, and
 * start the intro message coroutine. Update then ticks the timer and distance while IsGameStart
 * and IsMessageNotDisplay stay true. Each ending method clears IsGameStart first, so only the
 * first one called takes effect and the per-frame updates stop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class GameManager : Singleton<GameManager>
{
    #region Public Members
    private GameObject arrowObject;
    public GameObject levelObject;
    /// <summary>
    /// Checkpoint objects in the order they were found under the checkpoint prefab; currentIndex
    /// points at the one currently shown.
    /// </summary>
    public List<GameObject> Children;
    public static GameManager Instance;
    /// <summary>
    /// Truck prefabs; Awake picks the one at the saved "SelectedTruck" index.
    /// </summary>
    public GameObject[] SelectedTruck;

    public Text timerText;
    public Text expPointText;
    public Text distanceText;
    /// <summary>
    /// Distance accumulated by distanceTravelled this session; LevelFinish adds it to the saved
    /// "TotalTravelled" value.
    /// </summary>
    public float totalDistance;
    /// <summary>
    /// Cleared by every ending method; while false, Update skips the timer and distance, and later
    /// ending calls do nothing.
    /// </summary>
    public bool IsGameStart;
    public bool IsMessageNotDisplay;
    public int totalCollision;

    [HideInInspector]
    public int CurrentMode;
    public GameObject pointObject;
    public GameObject levelButton;
    /// <summary>
    /// AI car prefabs, each instantiated once per session for levels above 5.
    /// </summary>
    public GameObject[] AllAICar;
    #endregion
    #region Private Members

    /// <summary>
    /// Static, so it keeps the last free-mode level after this component is replaced, letting
    /// FreeMode avoid the same level twice in a row.
    /// </summary>
    static int previousModeLevel;
    int levelNo;
    int score;
    double totalChips;
    int totalIndex;
    int currentIndex;
    float timeInHours;
    public RCC_CarControllerV3 RCCV3;
    /// <summary>
    /// Countdown seconds per level, read at index levelNo - 1 in LevelMode.
    /// </summary>
    public int[] levelWiseTime;
    /// <summary>
    /// Start positions and Euler rotations per level, all read at index LevelNo - 1, so each array
    /// needs an entry for every playable level from 1 to 25; the trailer arrays are read only for
    /// levels 16 to 25.
    /// </summary>
    public Vector3[] Truck_Position;
    public Vector3[] Truck_Rotation;
    public Vector3[] Trolly_Position;
    public Vector3[] Trolly_Rotation;
    /// <summary>
    /// In level mode this holds the seconds left and counts down; in mode 2 it holds the seconds
    /// elapsed and counts up. LevelFinish turns the remaining value into stars.
    /// </summary>
    public float timerCounter;
    public TimeSpan timeSpan;

    #endregion

    //Serializable
    [SerializeField]
    GameObject playerTruck;
    [SerializeField]
    GameObject playerTrolly;
   


    //Non Serializable
    [HideInInspector]
    public GameObject sideWayGoods;
    GameObject sideWayFance;
    GameObject goodsObject;
    GameObject goodsTriggerObject;

    /// <summary>
    /// Seconds elapsed in level mode, kept apart from the countdown so LevelFinish can save a
    /// completion time.
    /// </summary>
    float timeScoreStoring;

    /// <summary>
    /// Free-mode points; they grow by one per second while the truck's speed is at least 1.
    /// </summary>
    float expPoint;


    private void OnEnable()
    {
        Instance = this;
    }

    private void Awake()
    {
        // Instance is set here and again in OnEnable, so it points at this object from the first
        // lifecycle call onward.
        Instance = this;

        CurrentMode = PlayerPrefs.GetInt("Mode");
        IsGameStart = true;
        IsMessageNotDisplay = true;
        // The saved index must be within SelectedTruck's length. Start and both mode setups rely
        // on this instance existing.
        playerTruck = Instantiate(SelectedTruck[PlayerPrefs.GetInt("SelectedTruck")]);
        playerTruck.name = "Truck_1";
        RCCV3 = playerTruck.GetComponent<RCC_CarControllerV3>();



    }


    // Use this for initialization
    void Start()
    {
        // Restores normal time flow; the timer and distance code use Time.deltaTime and
        // smoothDeltaTime, which are scaled by it.
        Time.timeScale = 1;
        RCC_Camera.Instance.SetTarget(playerTruck);
        // The trailer is found by name, so a scene object named exactly Truck_Trailer must exist
        // before both mode setups move and reconfigure it.
        playerTrolly = GameObject.Find("Truck_Trailer");
        if (CurrentMode == 1)
        {

            LevelMode();
            pointObject.SetActive(false);
        }
        else
        {

            FreeMode();
        }

    }

    // Update is called once per frame
    void Update()
    {

        if (IsGameStart && IsMessageNotDisplay)
        {
            UpdateTimerUI();
            distanceTravelled();
        }
    }


    #region CallFunction

    /// <summary>
    /// Active And Deactive Checkpoint
    /// </summary>
    public void runTimeActiveDeactiveCheckPoint()
    {
        // Hides the current checkpoint and shows the next one. At the last entry it only hides it
        // and currentIndex stays put; e.g. with 3 checkpoints and currentIndex 2, checkpoint 2 is
        // hidden and nothing new appears.
        Children[currentIndex].gameObject.SetActive(false);
        if (currentIndex < Children.Count - 1)
        {
            currentIndex += 1;
            Children[currentIndex].gameObject.SetActive(true);

        }



    }

    /// <summary>
    /// When Item is Loaded
    /// </summary>
    public void ItemIsLoaded()
    {
        // Swaps cargo visibility after loading. Levels 6–10 and 21–25 hide the trigger and
        // roadside goods and show the goods on the trailer, and levels 11–15 show the roadside
        // goods instead. Other levels change nothing here, and these objects exist only for those
        // ranges, as created in LevelMode and FreeMode.
        if (CurrentMode == 1)
        {
            if (LevelNo >= 6 && LevelNo <= 10)
            {
                goodsTriggerObject.SetActive(false);
                sideWayGoods.SetActive(false);
                goodsObject.SetActive(true);
            }
            else if (LevelNo >= 11 && LevelNo <= 15)
            {
                goodsTriggerObject.SetActive(false);
                sideWayGoods.SetActive(true);
                goodsObject.SetActive(false);
            }
            else if (LevelNo >= 21 && LevelNo <= 25)
            {
                goodsTriggerObject.SetActive(false);
                sideWayGoods.SetActive(false);
                goodsObject.SetActive(true);

            }
        }
        else
        {
            // Same range rules as in level mode, merged into one condition.
            if (LevelNo >= 6 && LevelNo <= 10 || LevelNo >= 21 && LevelNo <= 25)
            {
                goodsTriggerObject.SetActive(false);
                sideWayGoods.SetActive(false);
                goodsObject.SetActive(true);
            }
            else if (LevelNo >= 11 && LevelNo <= 15)
            {
                goodsTriggerObject.SetActive(false);
                sideWayGoods.SetActive(true);
                goodsObject.SetActive(false);
            }
            // After loading in free mode, the arrow's target is cleared and its FindTarget
            // coroutine is started again.
            ArrowIndication.Instance.targetOBJ = null;
            ArrowIndication.Instance.StartCoroutine(ArrowIndication.Instance.FindTarget());
        }
    }

    /// <summary>
    /// When Level is finish
    /// </summary>
    public void LevelFinish()
    {
        // This guard is shared with the other ending methods, so a second end call in the same
        // session returns without doing anything.
        if (IsGameStart)
        {
            IsGameStart = false;
            // Player input and the engine are stopped before any panel opens.
            RCCV3.canControl = false;
            RCCV3.KillEngine();
            if (CurrentMode == 1)
            {

                // Stars come from the seconds left: 8 or less gives 1, more than 8 up to 15 gives
                // 2, and more than 15 gives 3. For example, 12.3 s left saves 2 under "LevelStar"
                // plus the level number.
                if (timerCounter <= 8)
                {
                    PlayerPrefs.SetInt("LevelStar" + LevelNo, 1);
                }
                else if (timerCounter > 7 && timerCounter <= 15)
                {
                    PlayerPrefs.SetInt("LevelStar" + LevelNo, 2);
                }
                else if (timerCounter >= 15)
                {
                    PlayerPrefs.SetInt("LevelStar" + LevelNo, 3);
                }

                UIManagerPlayArea.Instance.levelCompletePanel.Open();
                UIManagerPlayArea.Instance.playAreaAlertAnimation.Play("LevelCompleteIn");
                // Unlocks the next level only when the highest unlocked level was just cleared,
                // and not past 25.
                if (LevelNo == PlayerPrefs.GetInt("TotalLevelCompleted") && LevelNo + 1 <= 25)
                {
                    PlayerPrefs.SetInt("TotalLevelCompleted", PlayerPrefs.GetInt("TotalLevelCompleted") + 1);
                }
                // The saved time for this level is overwritten only when this run's elapsed
                // seconds are lower than the stored value.
                if (timeScoreStoring < PlayerPrefs.GetFloat("LevelTime" + LevelNo))
                {
                    PlayerPrefs.SetFloat("LevelTime" + LevelNo, timeScoreStoring);
                }
                // Formatted as mm:ss from the elapsed time, e.g. 125.7 s gives "02:05";
                // TimeSpan.Minutes drops whole hours.
                timeSpan = TimeSpan.FromSeconds(timeScoreStoring);
                UIManagerPlayArea.Instance.levelCompletePanel.timeText.text = timeSpan.Minutes.ToString("00") + ":" + timeSpan.Seconds.ToString("00");
                UIManagerPlayArea.Instance.levelCompletePanel.distanceTravelledText.text = distanceText.text;
                UIManagerPlayArea.Instance.levelCompletePanel.collisionText.text = totalCollision.ToString();
            }
            else
            {
                UIManagerPlayArea.Instance.levelCompletePanelFree.Open();
                UIManagerPlayArea.Instance.playAreaAlertAnimation.Play("LevelCompleteFreeIn");
                UIManagerPlayArea.Instance.levelCompletePanelFree.distanceTravelledText.text = distanceText.text;
                UIManagerPlayArea.Instance.levelCompletePanelFree.pointText.text = expPointText.text;
                // Free mode adds this run's points to the saved running total and shows the new
                // sum.
                PlayerPrefs.SetFloat("TotalExpPoint", PlayerPrefs.GetFloat("TotalExpPoint") + expPoint);
                UIManagerPlayArea.Instance.levelCompletePanelFree.pointTotalText.text = PlayerPrefs.GetFloat("TotalExpPoint").ToString();

            }

            // In both modes the saved total distance grows by this session's distance.
            PlayerPrefs.SetFloat("TotalTravelled", totalDistance + PlayerPrefs.GetFloat("TotalTravelled"));
            UIManagerPlayArea.Instance.gamePlayPanel.Close();
            // Show_I is called on the ads script at every ending, as in the other end methods.
            GoogleMobileAdsDemoScript.Instance.Show_I();
        }


    }

    /// <summary>
    /// When Game is finished because of collision
    /// </summary>
    public void GameOverCrash()
    {
        // Same ending sequence as LevelFinish without saving anything; only the crash panel and
        // its animation differ.
        if (IsGameStart)
        {
            IsGameStart = false;
            RCCV3.canControl = false;
            RCCV3.KillEngine();
            UIManagerPlayArea.Instance.gameCrashPanel.Open();
            UIManagerPlayArea.Instance.playAreaAlertAnimation.Play("GameCrashedAnimation");
            UIManagerPlayArea.Instance.gamePlayPanel.Close();
            GoogleMobileAdsDemoScript.Instance.Show_I();
        }
    }

    /// <summary>
    /// When Game is Over
    /// </summary>
    public void GameOver()
    {
        // Same guarded sequence, showing the general game-over panel.
        if (IsGameStart)
        {
            IsGameStart = false;
            RCCV3.canControl = false;
            RCCV3.KillEngine();
            UIManagerPlayArea.Instance.gameOverPanel.Open();
            UIManagerPlayArea.Instance.playAreaAlertAnimation.Play("GameOverAnimation");
            UIManagerPlayArea.Instance.gamePlayPanel.Close();
            GoogleMobileAdsDemoScript.Instance.Show_I();
        }
    }

    /// <summary>
    /// When Time is Over
    /// </summary>
    public void TimeOver()
    {
        // UpdateTimerUI calls this when the level-mode countdown reaches zero; the guard keeps it
        // from repeating.
        if (IsGameStart)
        {
            IsGameStart = false;
            RCCV3.canControl = false;
            RCCV3.KillEngine();
            UIManagerPlayArea.Instance.timeOverPanel.Open();
            UIManagerPlayArea.Instance.playAreaAlertAnimation.Play("TimeOverAnimation");
            UIManagerPlayArea.Instance.gamePlayPanel.Close();
            GoogleMobileAdsDemoScript.Instance.Show_I();
        }
    }

    #endregion

    #region PrivateVoidRegion
    /// <summary>
    /// Free Mode
    /// </summary>
    void FreeMode()
    {
        levelButton.SetActive(false);
        // Random.Range with integer arguments excludes the upper bound, so this picks a level from
        // 1 to 25.
        LevelNo = UnityEngine.Random.Range(1, 26);
        // A repeat of the last free-mode level moves one level forward, and 26 wraps to 1; e.g. a
        // previous level of 25 and a roll of 25 gives 26, then 1.
        if (LevelNo == previousModeLevel)
        {
            LevelNo += 1;
        }
        if (LevelNo >= 26)
        {
            LevelNo = 1;
        }

        previousModeLevel = LevelNo;

        // Levels 16–25 detach the trailer, make it kinematic with position and X/Y rotation
        // frozen, lock its joint and disable its trailer script, then park it at its per-level
        // spot. The camera sits closer (distance 6) than on other levels (11).
        if (LevelNo >= 16 && LevelNo <= 25)
        {
            playerTrolly.transform.parent = null;
            playerTrolly.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
            playerTrolly.GetComponent<Rigidbody>().isKinematic = true;
            playerTrolly.GetComponent<Rigidbody>().useGravity = false;
            playerTrolly.GetComponent<ConfigurableJoint>().connectedBody = null;
            playerTrolly.GetComponent<ConfigurableJoint>().angularXMotion = ConfigurableJointMotion.Locked;
            playerTrolly.GetComponent<ConfigurableJoint>().angularYMotion = ConfigurableJointMotion.Locked;
            playerTrolly.GetComponent<RCC_TruckTrailer>().enabled = false;
            playerTrolly.transform.position = Trolly_Position[LevelNo - 1];
            playerTrolly.transform.rotation = Quaternion.Euler(Trolly_Rotation[LevelNo - 1]);
            RCC_CameraConfig.Instance.distance = 6;
            RCC_CameraConfig.Instance.height = 3;
            // CallWait is started by name, so a coroutine with that exact name must exist on
            // RCC_CameraConfig.
            RCC_CameraConfig.Instance.StartCoroutine("CallWait");
            RCC_Camera.Instance.SetTarget(playerTruck);

        }
        else
        {
            RCC_CameraConfig.Instance.distance = 11;
            RCC_CameraConfig.Instance.height = 3;
            RCC_CameraConfig.Instance.StartCoroutine("CallWait");
            RCC_Camera.Instance.SetTarget(playerTruck);
        }


        playerTruck.transform.position = Truck_Position[LevelNo - 1];
        playerTruck.transform.rotation = Quaternion.Euler(Truck_Rotation[LevelNo - 1]);


        // levelObject is reassigned on the next line, so afterwards it holds the checkpoint
        // instance that getCheckPointFreeMode reads; the obstacle instance stays in the scene with
        // no kept reference.
        levelObject = Instantiate(Resources.Load("FreeMode/Obstacle" + LevelNo), Vector3.zero, Quaternion.identity) as GameObject;
        levelObject = Instantiate(Resources.Load("FreeMode/CheckPointLevel" + LevelNo), Vector3.zero, Quaternion.identity) as GameObject;
        getCheckPointFreeMode();
        // Must run after getCheckPointFreeMode for levels 6 and up, because it indexes
        // Children[0].
        activeDeactiveCheckPointFreeMode();
        goodsObject = Instantiate(Resources.Load("FreeMode/LevelLoad" + LevelNo), Vector3.zero, Quaternion.identity) as GameObject;
        // Parented to the trailer so the goods move with it.
        goodsObject.transform.parent = playerTrolly.transform;
        // Cargo setup by level range. Levels 6–10 hide the trailer goods and any scene fence named
        // Level{n}Fance, then spawn roadside goods and a collect trigger. Levels 11–15 spawn both
        // but hide the roadside goods, and levels 21–25 hide the trailer goods and spawn both.
        // ItemIsLoaded later flips these.
        if (LevelNo >= 6 && LevelNo <= 10)
        {
            goodsObject.SetActive(false);
            sideWayFance = GameObject.Find("Level" + LevelNo + "Fance");
            if (sideWayFance)
                sideWayFance.SetActive(false);
            sideWayGoods = Instantiate(Resources.Load("FreeMode/LevelLoadItem" + LevelNo), Vector3.zero, Quaternion.identity) as GameObject;
            goodsTriggerObject = Instantiate(Resources.Load("FreeMode/CollectTrigger" + LevelNo), Vector3.zero, Quaternion.identity) as GameObject;
        }
        else if (LevelNo >= 11 && LevelNo <= 15)
        {
            sideWayGoods = Instantiate(Resources.Load("FreeMode/LevelLoadItem" + LevelNo), Vector3.zero, Quaternion.identity) as GameObject;
            goodsTriggerObject = Instantiate(Resources.Load("FreeMode/CollectTrigger" + LevelNo), Vector3.zero, Quaternion.identity) as GameObject;
            sideWayGoods.SetActive(false);
        }
        else if (LevelNo >= 21 && LevelNo <= 25)
        {
            goodsObject.SetActive(false);
            sideWayGoods = Instantiate(Resources.Load("FreeMode/LevelLoadItem" + LevelNo), Vector3.zero, Quaternion.identity) as GameObject;
            goodsTriggerObject = Instantiate(Resources.Load("FreeMode/CollectTrigger" + LevelNo), Vector3.zero, Quaternion.identity) as GameObject;
        }
        // AI traffic is spawned only above level 5.
        if (LevelNo > 5)
        {
            for (int i = 0; i < AllAICar.Length; i++)
            {
                GameObject.Instantiate(AllAICar[i]);
            }
        }

        // Started by name; after a short delay it shows the mission text and holds the truck.
        StartCoroutine("MessageCorutain");
    }

    /// <summary>
    /// Level Mode
    /// </summary>
    void LevelMode()
    {
        // This writes the field directly, and LevelNo reads the same field, so the rest of the
        // method uses the saved level. The saved value must be 1 to 25 for the array lookups.
        levelNo = PlayerPrefs.GetInt("LevelNo");
        // The countdown starts from this level's time limit.
        timerCounter = levelWiseTime[levelNo - 1];
        if (LevelNo >= 16 && LevelNo <= 25)
        {
            playerTrolly.transform.parent = null;
            playerTrolly.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
            playerTrolly.GetComponent<Rigidbody>().isKinematic = true;
            playerTrolly.GetComponent<Rigidbody>().useGravity = false;
            playerTrolly.GetComponent<ConfigurableJoint>().connectedBody = null;
            playerTrolly.GetComponent<ConfigurableJoint>().angularXMotion = ConfigurableJointMotion.Locked;
            playerTrolly.GetComponent<ConfigurableJoint>().angularYMotion = ConfigurableJointMotion.Locked;
            playerTrolly.GetComponent<RCC_TruckTrailer>().enabled = false;
            playerTrolly.transform.position = Trolly_Position[LevelNo - 1];
            playerTrolly.transform.rotation = Quaternion.Euler(Trolly_Rotation[LevelNo - 1]);
            RCC_CameraConfig.Instance.distance = 6;
            RCC_CameraConfig.Instance.height = 3;
            RCC_CameraConfig.Instance.StartCoroutine("CallWait");
            // Unlike FreeMode, the camera target comes from GetPlayerCar rather than SetTarget.
            RCC_Camera.Instance.GetPlayerCar();
        }
        else
        {
            RCC_CameraConfig.Instance.distance = 11;
            RCC_CameraConfig.Instance.height = 3;
            RCC_CameraConfig.Instance.StartCoroutine("CallWait");
            RCC_Camera.Instance.GetPlayerCar();
        }

        playerTruck.transform.position = Truck_Position[LevelNo - 1];
        playerTruck.transform.rotation = Quaternion.Euler(Truck_Rotation[LevelNo - 1]);
        levelObject = Instantiate(Resources.Load("LevelMode/Obstacle" + LevelNo), Vector3.zero, Quaternion.identity) as GameObject;
        // As in FreeMode, levelObject ends up holding the checkpoint instance that getCheckPoint
        // reads.
        levelObject = Instantiate(Resources.Load("LevelMode/CheckPointLevel" + LevelNo), Vector3.zero, Quaternion.identity) as GameObject;
        getCheckPoint();
        totalIndex = Children.Count - 1;
        // Must follow getCheckPoint: it shows Children[0], so the checkpoint prefab needs at least
        // one tagged child.
        activeDeactiveCheckPoint();
        goodsObject = Instantiate(Resources.Load("LevelMode/LevelLoad" + LevelNo), Vector3.zero, Quaternion.identity) as GameObject;
        goodsObject.transform.parent = playerTrolly.transform;
        if (LevelNo >= 6 && LevelNo <= 10)
        {
            goodsObject.SetActive(false);
            sideWayFance = GameObject.Find("Level" + LevelNo + "Fance");
            if (sideWayFance)
                sideWayFance.SetActive(false);
            sideWayGoods = Instantiate(Resources.Load("LevelMode/LevelLoadItem" + LevelNo), Vector3.zero, Quaternion.identity) as GameObject;
            goodsTriggerObject = Instantiate(Resources.Load("LevelMode/CollectTrigger" + LevelNo), Vector3.zero, Quaternion.identity) as GameObject;
        }
        else if (LevelNo >= 11 && LevelNo <= 15)
        {
            sideWayGoods = Instantiate(Resources.Load("LevelMode/LevelLoadItem" + LevelNo), Vector3.zero, Quaternion.identity) as GameObject;
            goodsTriggerObject = Instantiate(Resources.Load("LevelMode/CollectTrigger" + LevelNo), Vector3.zero, Quaternion.identity) as GameObject;
            sideWayGoods.SetActive(false);
        }
        else if (LevelNo >= 21 && LevelNo <= 25)
        {
            goodsObject.SetActive(false);
            sideWayGoods = Instantiate(Resources.Load("LevelMode/LevelLoadItem" + LevelNo), Vector3.zero, Quaternion.identity) as GameObject;
            goodsTriggerObject = Instantiate(Resources.Load("LevelMode/CollectTrigger" + LevelNo), Vector3.zero, Quaternion.identity) as GameObject;
        }
        if (LevelNo > 5)
        {
            for (int i = 0; i < AllAICar.Length; i++)
            {
                GameObject.Instantiate(AllAICar[i]);
            }
        }
        StartCoroutine("MessageCorutain");
    }

    /// <summary>
    /// Get CheckPoint
    /// </summary>
    void getCheckPoint()
    {
        // Only direct children are scanned; CheckPoint and Finish_Point tags both count, in
        // hierarchy order. Results are appended, so any entries already in Children are kept.
        foreach (Transform child in levelObject.transform)
        {
            if (child.tag == "CheckPoint" || child.tag == "Finish_Point")
                Children.Add(child.gameObject);
        }
    }

    void getCheckPointFreeMode()
    {
        foreach (Transform child in levelObject.transform)
        {
            // Free mode collects only Finish_Point children.
            if (child.tag == "Finish_Point")
                Children.Add(child.gameObject);
        }

    }

    /// <summary>
    /// Active Deactive CheckPoint
    /// </summary>
    void activeDeactiveCheckPoint()
    {
        // Hides every direct child, tagged or not, then shows only the first collected checkpoint.
        foreach (Transform child in levelObject.transform)
        {
            child.gameObject.SetActive(false);
        }
        currentIndex = 0;
        Children[currentIndex].gameObject.SetActive(true);

    }

    /// <summary>
    /// Active Deactive Check Point For Free Mode
    /// </summary>
    void activeDeactiveCheckPointFreeMode()
    {
        // For levels 6 and up, currentIndex is reset and the first collected finish point is
        // hidden; levels 1–5 leave it as the prefab set it.
        if (LevelNo >= 6)
        {
            currentIndex = 0;
            Children[currentIndex].gameObject.SetActive(false);
        }
       
    }



    /// <summary>
    /// Update the Timer
    /// </summary>
    void UpdateTimerUI()
    {
        if (CurrentMode == 2)
        {
            timerCounter += Time.deltaTime;
            // Points build only while the speed is at least 1. They are shown as a whole number of
            // at least two digits, e.g. 7.6 gives "08".
            if (RCCV3.speed >= 1)
            {
                expPoint += Time.deltaTime;
                expPointText.text = expPoint.ToString("00");
            }

            timeSpan = TimeSpan.FromSeconds(timerCounter);
            timerText.text = timeSpan.Minutes.ToString("00") + ":" + timeSpan.Seconds.ToString("00");
        }
        else if (timerCounter > 0)
        {
            timeScoreStoring += Time.deltaTime;
            timerCounter -= Time.deltaTime;
            timeSpan = TimeSpan.FromSeconds(timerCounter);
            timerText.text = timeSpan.Minutes.ToString("00") + ":" + timeSpan.Seconds.ToString("00");
        }
        else
        {
            // Once the countdown is at or below zero, TimeOver clears IsGameStart, so Update stops
            // calling this.
            TimeOver();
        }

    }

    /// <summary>
    /// Distance Travelled By Calculation
    /// </summary>
    void distanceTravelled()
    {
        // smoothDeltaTime seconds divided by 3600 gives this frame's duration in hours.
        timeInHours = Time.smoothDeltaTime / 60 / 60;
        // Adds speed times hours, doubled; e.g. speed 60 over 0.02 s adds 60 × (0.02 / 3600) × 2 ≈
        // 0.00067.
        totalDistance += RCCV3.speed * timeInHours * 2;
        // Shown with a leading "0" and two decimals, e.g. 1.5 becomes "01.50 KM".
        distanceText.text = "0" + totalDistance.ToString("F2") + " KM";
    }

    IEnumerator MessageCorutain()
    {
        // After 0.4 s, this opens the message panel, removes truck control and picks the text by
        // level range and mode. Mode 1 gets checkpoint wording and any other mode gets arrow
        // wording.
        yield return new WaitForSeconds(.4f);
        UIManagerPlayArea.Instance.messagePanel.Open();
        RCCV3.canControl = false;
        UIManagerPlayArea.Instance.playAreaAlertAnimation.Play("MissionOpen");
        if (LevelNo >= 1 && LevelNo <= 15)
        {
            if (CurrentMode == 1)
            {
                
                    UIManagerPlayArea.Instance.messagePanel.ChangeMessage("Follow The Checkpoint And Complete The Level !");
               
            }
            else
            {
                UIManagerPlayArea.Instance.messagePanel.ChangeMessage("Follow The Arrow And Complete The Level !");
            }
        }
        else if (LevelNo >= 16 && LevelNo <= 20)
        {
            if (CurrentMode == 1)
            {
                UIManagerPlayArea.Instance.messagePanel.ChangeMessage("Follow The Checkpoint,Connect With Loaded Trolly And Complete The Level !");
            }
            else
            {
                UIManagerPlayArea.Instance.messagePanel.ChangeMessage("Follow The Arrow,Connect With Loaded Trolly And Complete The Level !");
            }
        }
        else if (LevelNo >= 21 && LevelNo <= 25)
        {
            if (CurrentMode == 1)
            {
                UIManagerPlayArea.Instance.messagePanel.ChangeMessage("Follow The Checkpoint And Connect With Trolly !");
            }
            else
            {
                UIManagerPlayArea.Instance.messagePanel.ChangeMessage("Follow The Arrow And Connect With Trolly !");
            }
        }
    }
    #endregion
    #region GetterAndSetterVariable
    /// <summary>
    /// FreeMode sets the level through this property, while LevelMode writes the levelNo field
    /// directly.
    /// </summary>
    public int LevelNo
    {
        get { return levelNo; }
        set { levelNo = value; }
    }

    /// <summary>
    /// Plain accessors over score and totalChips.
    /// </summary>
    public int Score
    {
        get { return score; }

        set { score = value; }
    }

    public double TotalChips
    {
        get { return totalChips; }

        set { totalChips = value; }
    }
    #endregion

}
