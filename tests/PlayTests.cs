/*
 * Plays levels of the play-area scene through the host's typed commands and checks the game
 * manager, the play-area UI manager, the truck controller and the saved values. Level walks from
 * the splash through the truck and mode screens to a chosen level and closes its mission message.
 * Free seeds Unity's random numbers so that free mode lands on a chosen level. Commands such as
 * speed, enter, hit and wait move the truck, fire triggers and collisions, and advance time; a
 * Restart between sections starts the program again with the given saved values.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests : GameTest
{
    /// <summary>
    /// These are properties, so each use reads the current instance rather than one captured before
    /// a Restart.
    /// </summary>
    static GameManager Game => GameManager.Instance;
    static UIManagerPlayArea Ui => UIManagerPlayArea.Instance;
    static RCC_CarControllerV3 Truck => Game.RCCV3;

    /// <summary>Picks level n on the level screen and closes the mission message.</summary>
    void Level(int n) => Do("tap SplashPanel OnStartClick", "wait 1", "tap SelectTruckPanel DriveClick", "wait 1",
        "tap ModeSelect1 OnLevelClick", "wait 1", "tap SelectLevel_Panel SelectLevel " + n, "wait 1", "tap MissionPanel OkClick");

    /// <summary>Free mode with 16 levels done, its random level seeded to come out as level.</summary>
    void Free(int level)
    {
        // The first-run mark and 16 completed levels unlock free mode, which the OnModeClick tap
        // below opens.
        Restart(("OneTimeCall123", 123), ("TotalLevelCompleted", 16));
        // Searches seeds 0 to 9998 for the first whose System.Random gives level as its first draw
        // from 1 to 25, then seeds Unity's Random with it, so the level free mode picks on loading
        // is the wanted one.
        UnityEngine.Random.InitState(Enumerable.Range(0, 9999).First(s => new System.Random(s).Next(1, 26) == level));
        Do("tap SplashPanel OnStartClick", "wait 1", "tap SelectTruckPanel DriveClick", "wait 1", "tap ModeSelect1 OnModeClick", "wait 1", "tap MissionPanel OkClick");
    }

    /// <summary>
    /// GameObject.Find sees only active objects, so Shown is false for a hidden panel.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name) != null;

    /// <summary>
    /// Counts exact entries, such as how many interstitial ads were recorded.
    /// </summary>
    static int Count(string e) => Engine.events.Count(x => x == e);

    /// <summary>
    /// The three checkpoints in order, then the finish: the route every finished level in these
    /// tests takes.
    /// </summary>
    static readonly string[] ToFinish = { "enter Truck_1 CheckPoint1", "enter Truck_1 CheckPoint2", "enter Truck_1 CheckPoint3", "enter Truck_1 Finish" };

    [Fact]
    public void G1_LevelStart_SavedTruckAtLevelPlace_TimerAndFirstCheckpoint_ThenMissionWithControlOff()
    {
        // SetTruckValue 123 skips the truck-screen seeding, and truck index 2 is owned and
        // selected, so its Body3 is the body shown.
        Restart(("OneTimeCall123", 123), ("SetTruckValue", 123), ("Truck1", 1), ("Truck3", 1), ("SelectedTruck", 2));
        Do("tap SplashPanel OnStartClick", "wait 1", "tap SelectTruckPanel DriveClick", "wait 1", "tap ModeSelect1 OnLevelClick", "wait 1",
            "tap SelectLevel_Panel SelectLevel 6", "wait 0.3");
        Assert.True(Shown("Body3") && !Shown("Body1"));
        // Vectors are compared as strings, at Vector3.ToString's rounding, so small float error
        // does not fail the check; level 6 places the truck at z 1000.
        Assert.Equal(new Vector3(0, 0, 1000).ToString(), Find("Truck_1").transform.position.ToString());
        // 0.3 seconds in, the timer has started from 160 and counted down by at most 0.4.
        Assert.InRange(Game.timerCounter, 159.6f, 160f);
        Assert.True(Shown("CheckPoint1") && !Shown("CheckPoint2") && !Shown("Finish"));
        // Only the first checkpoint shows, and the level's block, goods trigger and traffic copies
        // are placed.
        Assert.True(Shown("Block1") && Shown("CollectTrigger(Clone)") && Shown("City_CarAI5(Clone)"));
        Assert.True(Truck.canControl);
        // Control is on at first and taken away when the mission panel opens 0.2 seconds later;
        // while the panel is open, the timer does not move.
        Do("wait 0.2");
        Assert.True(Shown("MissionPanel") && !Truck.canControl);
        float timer = Game.timerCounter;
        Do("wait 3");
        // The mission message has fully typed out after three seconds.
        Assert.Equal("Follow The Checkpoint And Complete The Level !", Ui.messagePanel.message.text);
        Assert.Equal(timer, Game.timerCounter);
        Do("tap MissionPanel OkClick");
        // OK hides the panel, gives control back and lets the timer run again.
        Assert.True(!Shown("MissionPanel") && Truck.canControl && Game.timerCounter < timer);

        // Paused as the level starts, the mission message still types out.
        Restart();
        // Pausing 0.1 seconds into level 5 sets the time scale to 0, yet three seconds later the
        // message is complete, and no City_CarAI1 copy is showing.
        Do("tap SplashPanel OnStartClick", "wait 1", "tap SelectTruckPanel DriveClick", "wait 1", "tap ModeSelect1 OnLevelClick", "wait 1",
            "tap SelectLevel_Panel SelectLevel 5", "wait 0.1", "tap GamePanel OnPauseClick", "wait 3");
        Assert.True(Time.timeScale == 0 && Ui.messagePanel.message.text == "Follow The Checkpoint And Complete The Level !");
        Assert.False(Shown("City_CarAI1(Clone)"));
    }

    [Fact]
    public void G2_Driving_TimerCountsDown_DistanceGrowsWithSpeedAndTime()
    {
        Level(1);
        float timer = Game.timerCounter;
        Do("speed 60", "wait 3");
        // Three seconds at speed take 2.95 to 3.05 seconds off the timer.
        Assert.InRange(timer - Game.timerCounter, 2.95f, 3.05f);
        Assert.InRange(Game.totalDistance, 0.099f, 0.101f);
        // The distance, 0.1 km here, is shown with two decimals as "00.10 KM".
        Assert.Equal("00.10 KM", Game.distanceText.text);
    }

    [Fact]
    public void G3_CheckpointsInOrder_FinishSavesProgressAndPaysRewardLessCollisions()
    {
        Restart(("OneTimeCall123", 123), ("TotalLevelCompleted", 7));
        // Level 7 with 7 levels done, so finishing it raises the total.
        Level(7);
        // CheckPoint2 entered first is ignored: only the checkpoint that is showing counts.
        Do("speed 40", "wait 2", "enter Truck_1 CheckPoint2");
        Assert.True(Shown("CheckPoint1") && !Shown("CheckPoint2"));
        Do("enter Truck_1 CheckPoint1");
        Assert.True(!Shown("CheckPoint1") && Shown("CheckPoint2"));
        // Three collisions on the way: two blocks and a traffic car.
        Do("enter Truck_1 CheckPoint2", "enter Truck_1 CheckPoint3", "hit Truck_1 Block1", "hit Truck_1 Block2", "hit Truck_1 City_CarAI3");
        Assert.True(Shown("Finish"));
        // The log is cleared so the count below sees only the ad shown at the finish.
        Engine.events.Clear();
        Do("enter Truck_1 Finish", "wait 0.5");
        LevelCompletePanel complete = Ui.levelCompletePanel;
        Assert.True(Shown("LevelCompletePanel") && !Shown("GamePanel") && !Truck.canControl);
        // Finishing well inside the time gives 3 stars, saved and all shown as StarOn.
        Assert.Equal(3, Int("LevelStar7"));
        Assert.All(complete.starImage, s => Assert.Equal("StarOn", s.texture.name));
        Assert.Equal(8, Int("TotalLevelCompleted"));
        // This run's time, about 2 to 3.5 seconds, becomes the saved best and is shown in whole
        // seconds, e.g. 2.4 gives "00:02".
        Assert.InRange(PlayerPrefs.GetFloat("LevelTime7"), 2, 3.5f);
        Assert.Equal("00:0" + (int)PlayerPrefs.GetFloat("LevelTime7"), complete.bestTimeText.text);
        Assert.Equal(Game.totalDistance, PlayerPrefs.GetFloat("TotalTravelled"));
        Assert.Equal(Game.distanceText.text, complete.distanceTravelledText.text);
        // The reward of 200 less 3 collisions pays 140, i.e. 20 a collision, and that 140 is what
        // is saved.
        Assert.Equal("200$", complete.moneyText.text);
        Assert.Equal("140", complete.earnedMoneyText.text);
        Assert.Equal("3", complete.collisionText.text);
        Assert.Equal(140, Int("TotalEarnedMoney"));
        Assert.Equal(1, Count("ad interstitial"));

        // Past the reward's worth of collisions the level pays nothing.
        Restart();
        Level(1);
        // Ten hits crash the truck, the second chance restores life, and four more hits follow
        // before the finish.
        Do(Enumerable.Repeat("hit Truck_1 Block1", 10).ToArray());
        Do("tap GameCrashPanel OnGetChanceClick", "wait 0.1");
        Do(Enumerable.Repeat("hit Truck_1 Block1", 4).ToArray());
        Do(ToFinish);
        Assert.Equal(("0", 0), (Ui.levelCompletePanel.earnedMoneyText.text, Int("TotalEarnedMoney")));
    }

    [Fact]
    public void G3_Finish_StarsByTimeLeft_BestTimeKept_UnlocksOnlyTheNewestUpTo25()
    {
        Restart(("OneTimeCall123", 123), ("TotalLevelCompleted", 24));
        // Level 24 is finished three times, with the time left set just before each finish: 8
        // gives 1 star, 15 gives 2 and 15.5 gives 3, and the saved stars follow the latest run.
        Level(24);
        foreach (var (left, stars) in new[] { (8f, 1), (15f, 2), (15.5f, 3) })
        {
            Do(ToFinish.Take(3).ToArray());
            Game.timerCounter = left;
            Do("enter Truck_1 Finish", "wait 0.5");
            Assert.Equal(stars, Int("LevelStar24"));
            // Retry replays the same level, after its mission message.
            Do("tap LevelCompletePanel OnRetryButtonClick", "wait 1", "tap MissionPanel OkClick");
        }
        // Only the first finish of level 24 counts, raising the total from 24 to 25.
        Assert.Equal(25, Int("TotalLevelCompleted"));
        float best = PlayerPrefs.GetFloat("LevelTime24");
        // Two extra seconds make this run slower, so the saved best time stays as it was.
        Do("wait 2");
        Do(ToFinish);
        Assert.Equal(best, PlayerPrefs.GetFloat("LevelTime24"));

        // Finishing an earlier level, 2 with 3 done, leaves the total at 3.
        Restart(("OneTimeCall123", 123), ("TotalLevelCompleted", 3));
        Level(2);
        Do(ToFinish);
        Assert.Equal(3, Int("TotalLevelCompleted"));

        // At 25 the total stops: finishing level 25 does not raise it.
        Restart(("OneTimeCall123", 123), ("TotalLevelCompleted", 25));
        Level(25);
        Do(ToFinish);
        Assert.Equal(25, Int("TotalLevelCompleted"));
    }

    [Fact]
    public void G4_CompletePanel_DoubleMoneyNextRetryHome()
    {
        Level(3);
        Do(ToFinish);
        // Double money adds the level's pay once more: 100 becomes 200, in the save and on the
        // panel.
        Do("wait 0.5", "tap LevelCompletePanel DoubleMoneyClick", "wait 0.1");
        Assert.Equal(200, Int("TotalEarnedMoney"));
        Assert.Equal("200", Ui.levelCompletePanel.earnedMoneyText.text);
        // Next moves on to level 4 after the one-second wait.
        Do("tap LevelCompletePanel OnNextButtonClick", "wait 1");
        Assert.Equal(4, Game.LevelNo);
        Do("tap MissionPanel OkClick");
        Do(ToFinish);
        // Retry keeps level 4 and brings back the game panel.
        Do("tap LevelCompletePanel OnRetryButtonClick", "wait 1");
        Assert.True(Shown("GamePanel") && !Shown("LevelCompletePanel") && Game.LevelNo == 4);
        Do("tap MissionPanel OkClick");
        Do(ToFinish);
        // Home goes to the splash and counts one RateClick.
        Do("tap LevelCompletePanel OnHomeButtonClick", "wait 0.1");
        Assert.Equal("Splash", Engine.scene);
        Assert.True(Shown("SplashPanel"));
        Assert.Equal(1, Int("RateClick"));

        // Next after the last level plays one of the earlier levels.
        Restart(("OneTimeCall123", 123), ("TotalLevelCompleted", 25));
        Level(25);
        Do(ToFinish);
        // With 25 done, Next from level 25 picks a random level from 1 to 24.
        Do("tap LevelCompletePanel OnNextButtonClick", "wait 1");
        Assert.InRange(Game.LevelNo, 1, 24);
    }

    [Fact]
    public void G5_Goods_TriggerShowsMessage_StandingStillLoadsTheBandsGoods()
    {
        Level(7);
        // The goods trigger opens a mission message with the pick-up text.
        Do("enter Truck_1 CollectTrigger", "wait 3");
        Assert.Equal("Stop The Truck,Pick Up Goods And Reach At Destination !", Ui.messagePanel.message.text);
        // Loading needs the truck nearly still: at speed 20 the load panel does not open, and at
        // speed 1 it opens within a second.
        Do("speed 20", "tap MissionPanel OkClick", "wait 1");
        Assert.False(Shown("LoadPanel"));
        Do("speed 1", "wait 1");
        Assert.True(Shown("LoadPanel"));
        Assert.False(Shown("LevelLoad7(Clone)"));
        Do("wait 3");
        // The goods appear only after the load panel's few seconds, parented to the trailer, while
        // the trigger and the loose item are removed.
        Assert.True(!Shown("LoadPanel") && Shown("LevelLoad7(Clone)") && !Shown("LevelLoadItem7(Clone)") && !Shown("CollectTrigger(Clone)"));
        Assert.Equal("Truck_Trailer", Find("LevelLoad7(Clone)").transform.parent.name);

        Restart();
        Level(12);
        // Level 12 starts with its goods already on board and no loose item; its trigger removes
        // them and places the item, the reverse of level 7.
        Assert.True(Shown("LevelLoad12(Clone)") && !Shown("LevelLoadItem12(Clone)"));
        Do("enter Truck_1 CollectTrigger", "tap MissionPanel OkClick", "wait 4");
        Assert.True(!Shown("LevelLoad12(Clone)") && Shown("LevelLoadItem12(Clone)"));
    }

    [Fact]
    public void G6_Trailer_StartsUnhitched_TopDownSpot_HitchJoinsAndSetsChaseCamera()
    {
        Level(17);
        GameObject trailer = Find("Truck_Trailer");
        // Level 17 starts with the trailer loose at z 3260, no joint body and its trailer script
        // off, with the camera spot 30 units short of it.
        Assert.Null(trailer.transform.parent);
        Assert.Equal(new Vector3(0, 0, 3260).ToString(), trailer.transform.position.ToString());
        Assert.Null(trailer.GetComponent<ConfigurableJoint>().connectedBody);
        Assert.False(trailer.GetComponent<RCC_TruckTrailer>().enabled);
        Assert.Equal(new Vector3(0, 0, 3230).ToString(), Find("CameraSpot").transform.position.ToString());
        // The camera spot sets a top-down view: distance 0, height 12 and pitch 90.
        Do("enter Truck_1 CameraSpot", "wait 0.1");
        Assert.Equal((0f, 12f, 90f), (RCC_Camera.Instance.TPSDistance, RCC_Camera.Instance.TPSHeight, RCC_Camera.Instance.TPSPitchAngle));
        // The hitch parents the trailer to the truck, joins its joint to the truck's body, turns
        // its script and physics on, and sets the chase view to 11, 3 and 7.
        Do("enter Truck_1 Hitch", "wait 0.1");
        Assert.Equal("Truck_1", trailer.transform.parent.name);
        Assert.Equal(Truck.GetComponent<Rigidbody>(), trailer.GetComponent<ConfigurableJoint>().connectedBody);
        Assert.True(trailer.GetComponent<RCC_TruckTrailer>().enabled && !trailer.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal((11f, 3f, 7f), (RCC_Camera.Instance.TPSDistance, RCC_Camera.Instance.TPSHeight, RCC_Camera.Instance.TPSPitchAngle));

        Restart();
        Level(3);
        // Level 3 hitches without a camera spot, and its pitch is 0.
        Do("enter Truck_1 Hitch", "wait 0.1");
        Assert.Equal((11f, 3f, 0f), (RCC_Camera.Instance.TPSDistance, RCC_Camera.Instance.TPSHeight, RCC_Camera.Instance.TPSPitchAngle));
    }

    [Fact]
    public void G7_CargoOnTheRoad_GameOver_GetChanceRestartHome()
    {
        Level(1);
        // Cargo touching the road ends the game at once, takes control away and unparents the
        // cargo.
        Do("hit Wood1 Road", "wait 0.5");
        Assert.True(Shown("GameOverPanel") && !Shown("GamePanel") && !Truck.canControl);
        Assert.Null(Find("Wood1").transform.parent);
        // A second chance restores half the life and restarts the engine.
        Do("tap GameOverPanel GetChanceClick", "wait 0.1");
        Assert.True(Shown("GamePanel") && !Shown("GameOverPanel") && Truck.canControl && Truck.engineRunning);
        Assert.Equal(0.5f, Ui.gamePlayPanel.lifeFillImage.fillAmount);
        // Restart from the game-over panel reloads the level, whose mission message then needs its
        // OK.
        Do("hit Wood2 Road", "tap GameOverPanel RestartClick", "wait 0.1");
        Assert.True(Shown("GamePanel") && !Shown("GameOverPanel"));
        Do("wait 1", "tap MissionPanel OkClick", "hit Wood1 Road", "tap GameOverPanel OnHomeButtonClick", "wait 0.1");
        Assert.Equal("Splash", Engine.scene);
    }

    [Fact]
    public void G8_Collisions_EachTakesATenth_TheTenthCrashes_GetChanceRetryHome()
    {
        Level(6);
        // Each hit takes a tenth of the life: nine hits leave about 0.1 and the game still runs.
        for (int i = 0; i < 9; i++)
            Do("hit Truck_1 City_CarAI2");
        Assert.Equal(9, Game.totalCollision);
        Assert.InRange(Ui.gamePlayPanel.lifeFillImage.fillAmount, 0.09f, 0.11f);
        Assert.True(Shown("GamePanel") && Game.IsGameStart);
        // The tenth hit, a block this time, opens the crash panel and takes control away.
        Do("hit Truck_1 Block1", "wait 0.5");
        Assert.True(Shown("GameCrashPanel") && !Shown("GamePanel") && !Truck.canControl);
        Do("tap GameCrashPanel OnGetChanceClick", "wait 0.1");
        Assert.True(Shown("GamePanel") && !Shown("GameCrashPanel") && Truck.canControl && Truck.engineRunning && Game.IsGameStart);
        // After the second chance the life is 0.5, so five more hits crash again.
        Assert.Equal(0.5f, Ui.gamePlayPanel.lifeFillImage.fillAmount);
        for (int i = 0; i < 5; i++)
            Do("hit Truck_1 Block2");
        Assert.True(Shown("GameCrashPanel"));
        // Retry resets the collision count to 0 and the life to full, so one hit then shows 0.9.
        Do("tap GameCrashPanel OnRetryButtonClick", "wait 0.1");
        Assert.True(Shown("GamePanel") && Game.totalCollision == 0);
        Do("wait 1", "tap MissionPanel OkClick", "hit Truck_1 Block1");
        Assert.InRange(Ui.gamePlayPanel.lifeFillImage.fillAmount, 0.89f, 0.91f);
        // Nine more hits make ten and crash the truck; from there, Home goes to the splash.
        for (int i = 0; i < 9; i++)
            Do("hit Truck_1 Block1");
        Do("tap GameCrashPanel OnHomeButtonClick", "wait 0.1");
        Assert.Equal("Splash", Engine.scene);
    }

    [Fact]
    public void G9_TimeOver_PanelOnce_GetTimeGives60Seconds()
    {
        Level(1);
        // Half a second left runs out during the two-second wait, opening the panel and one
        // interstitial.
        Game.timerCounter = 0.5f;
        Engine.events.Clear();
        Do("wait 2");
        Assert.True(Shown("TimeOverPanel") && !Shown("GamePanel") && !Truck.canControl);
        Assert.Equal(1, Count("ad interstitial"));
        // Getting more time sets the timer to 60; 0.1 seconds of play take it just below.
        Do("tap TimeOverPanel OnGetChanceClick", "wait 0.1");
        Assert.True(Shown("GamePanel") && !Shown("TimeOverPanel") && Truck.canControl);
        Assert.InRange(Game.timerCounter, 59.8f, 60f);
        Do("tap GamePanel OnPauseClick", "wait 1", "tap PausePanel OnHomeButtonClick", "wait 0.1");
        Assert.Equal("Splash", Engine.scene);
    }

    [Fact]
    public void G10_Pause_FreezesAfterClip_ResumeAndCloseDrive_ControlAndSound()
    {
        Level(1);
        // The pause clip plays first: time still runs until the one-second wait ends, after which
        // the time scale is 0 and the timer holds.
        Do("tap GamePanel OnPauseClick");
        Assert.Equal(1, Time.timeScale);
        Do("wait 1");
        float timer = Game.timerCounter;
        Do("wait 1");
        Assert.True(Time.timeScale == 0 && Shown("PausePanel") && timer == Game.timerCounter);
        // The pause panel's buttons work while frozen: gyro is chosen and saved as 1, and sound is
        // turned off and saved as 1, stopping the music and swapping the sound children.
        Do("tap PausePanel OnControlClick 1", "tap PausePanel OnSoundClick");
        Assert.Equal(RCC_Settings.MobileController.Gyro, RCC_Settings.Instance.mobileController);
        Assert.Equal(new[] { "WheelOff", "GyroOn", "TouchOff" }, Ui.pausePanel.controlRawImage.Select(r => r.texture.name));
        Assert.True(Int("ControlSelected") == 1 && Int("SoundSelected") == 1 && !BGSound.Instance.BG_Music.isPlaying);
        Assert.True(Shown("SoundOff") && !Shown("SoundOn"));
        // Resume and close both give back time and the game panel after a one-second clip; each
        // pass then pauses again.
        foreach (string back in new[] { "OnResumeButtonClick", "OnPauseClose" })
        {
            Do("tap PausePanel " + back, "wait 1");
            Assert.True(Time.timeScale == 1 && !Shown("PausePanel") && Shown("GamePanel") && Game.timerCounter < timer);
            Do("tap GamePanel OnPauseClick", "wait 1");
        }
        // Turning sound back on and retrying restores the time scale and the music and closes the
        // pause panel.
        Do("tap PausePanel OnSoundClick", "tap PausePanel OnRetryButtonClick", "wait 0.1");
        Assert.True(Time.timeScale == 1 && BGSound.Instance.BG_Music.isPlaying && !Shown("PausePanel"));
    }

    [Fact]
    public void G11_ControlButton_CyclesWheelGyroTouch_AndSaves()
    {
        Level(1);
        // Each tap steps to the next controller, 1 gyro, 2 touch, then 0 wheel again, saving the
        // index each time.
        foreach (var (saved, controller) in new[] { (1, RCC_Settings.MobileController.Gyro), (2, RCC_Settings.MobileController.TouchScreen), (0, RCC_Settings.MobileController.SteeringWheel) })
        {
            Do("tap GamePanel OnControlClick");
            Assert.Equal((saved, controller), (Int("ControlSelected"), RCC_Settings.Instance.mobileController));
        }
    }

    [Fact]
    public void G12_FreeMode_ArrowTimerUpPoints_FinishPaysByTime()
    {
        Free(3);
        // Free(3) starts free mode as Mode 2 on level 3.
        Assert.Equal((2, 3), (Int("Mode"), Game.LevelNo));
        // Free mode hides the level button and shows points and the finish, which the arrow
        // targets.
        Assert.True(!Shown("LevelButton") && Shown("Points") && Shown("Finish"));
        Assert.Equal("Finish", ArrowIndication.Instance.targetOBJ.name);
        Do("speed 0", "wait 2");
        // Standing still, the timer counts up past 2 seconds, and no points are shown yet.
        Assert.True(Game.timerCounter > 2 && Game.expPointText.text == "");
        Do("speed 30", "wait 5", "enter Truck_1 Finish", "wait 0.5");
        LevelCompletePanelFree free = Ui.levelCompletePanelFree;
        // Finishing after about 7 seconds shows the points, the saved point total and a pay of
        // 100, written as "100 $ ".
        Assert.True(Shown("LevelCompletePanelFree") && free.pointText.text == "05" && free.pointTotalText.text == PlayerPrefs.GetFloat("TotalExpPoint").ToString());
        Assert.Equal("100 $ ", free.earnedMoneyText.text);
        Assert.Equal(Game.distanceText.text, free.distanceTravelledText.text);
        Assert.Equal(100, Int("TotalEarnedMoney"));
        // Double money takes the 100 to 200.
        Do("tap LevelCompletePanelFree DoubleMoneyClick", "wait 0.1");
        Assert.Equal((200, "200"), (Int("TotalEarnedMoney"), free.earnedMoneyText.text));

        // Far over the time limit it pays nothing.
        Free(1);
        // With 400 seconds on the timer, level 1 pays "0" and saves nothing.
        Game.timerCounter = 400;
        Do("enter Truck_1 Finish", "wait 0.5");
        Assert.Equal(("0", 0), (Ui.levelCompletePanelFree.earnedMoneyText.text, Int("TotalEarnedMoney")));

        Free(8);
        // Level 8 starts with the goods trigger as the arrow's target and no finish; loading the
        // goods moves the target to the finish.
        Assert.Equal("CollectTrigger(Clone)", ArrowIndication.Instance.targetOBJ.name);
        Assert.False(Shown("Finish"));
        Do("enter Truck_1 CollectTrigger", "tap MissionPanel OkClick", "speed 0", "wait 4");
        Assert.Equal("Finish", ArrowIndication.Instance.targetOBJ.name);
        // With 500 seconds on the timer, this level still pays 50.
        Game.timerCounter = 500;
        Do("enter Truck_1 Finish", "wait 0.5");
        Assert.Equal("50", Ui.levelCompletePanelFree.earnedMoneyText.text);

        Free(18);
        // Level 18 points first to the camera spot, and after hitching the arrow moves to the
        // finish.
        Assert.Equal("CameraSpot", ArrowIndication.Instance.targetOBJ.name);
        Do("enter Truck_1 Hitch", "wait 0.5");
        Assert.Equal("Finish", ArrowIndication.Instance.targetOBJ.name);
    }

    [Fact]
    public void G12_FreeMode_NeverTheSameLevelTwiceRunning()
    {
        Restart(("OneTimeCall123", 123), ("TotalLevelCompleted", 16));
        // Picks the first seed whose first two System.Random draws from 1 to 25 are equal, so the
        // game's second pick would repeat the first.
        UnityEngine.Random.InitState(Enumerable.Range(0, 9999).First(s =>
        {
            var r = new System.Random(s);
            return r.Next(1, 26) == r.Next(1, 26);
        }));
        Do("tap SplashPanel OnStartClick", "wait 1", "tap SelectTruckPanel DriveClick", "wait 1", "tap ModeSelect1 OnModeClick", "wait 1");
        int first = Game.LevelNo;
        Do("tap MissionPanel OkClick", "tap GamePanel OnPauseClick", "wait 1", "tap PausePanel OnRetryButtonClick", "wait 1");
        // The repeat is replaced by the next level up, with 25 wrapping to 1: a first level of 7
        // gives 8, and 25 gives 1.
        Assert.Equal(first % 25 + 1, Game.LevelNo);
    }

    [Fact]
    public void G13_Traffic_FollowsWaypoints_SteersAndKeepsSpeedBand_StopsAndLoops()
    {
        Level(6);
        AICarDriving car = Find("City_CarAI1(Clone)").GetComponent<AICarDriving>();
        AICarDriving other = Find("City_CarAI2(Clone)").GetComponent<AICarDriving>();
        // Each traffic copy follows its own waypoint container; the path list starts with the
        // container itself, then its four waypoints.
        Assert.Equal(("Waypoints Container1", "Waypoints Container2"), (car.PathGroup.name, other.PathGroup.name));
        Assert.Equal(new[] { "Waypoints Container1", "Waypoint1", "Waypoint2", "Waypoint3", "Waypoint4" }, car.Path.Select(p => p.name));
        // Placed at z 50 with waypoint 1 as its target, the car steers its first wheel 5 to 10
        // degrees toward it, drives with motor torque 20 and turns.
        car.currentObj = 1;
        car.transform.position = new Vector3(0, 0, 50);
        Do("wait 0.1");
        Assert.InRange(car.WC[0].steerAngle, 5, 10);
        Assert.Equal((20f, 0f), (car.WC[2].motorTorque, car.WC[2].brakeTorque));
        Assert.True(car.transform.eulerAngles.y > 0);
        // At a speed of 20, the third wheel brakes with 20 instead of driving.
        car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 20);
        Do("wait 0.1");
        Assert.Equal((0f, 20f), (car.WC[2].motorTorque, car.WC[2].brakeTorque));
        // Near waypoint 1, the car moves its target on to 2.
        car.transform.position = new Vector3(10, 0, 98);
        Do("wait 0.1");
        Assert.Equal(2, car.currentObj);

        // Touching the truck stops the car with a 90000 brake on its first wheel; leaving lets it
        // run again.
        Do("enter City_CarAI1 Truck_1", "wait 0.1");
        Assert.False(car.IsRunnable);
        Assert.Equal(90000f, car.WC[0].brakeTorque);
        Do("leave City_CarAI1 Truck_1");
        Assert.True(car.IsRunnable);

        // At the last waypoint, the first car loops back to index 0 and keeps running, while the
        // second car stops.
        car.currentObj = 4;
        car.transform.position = new Vector3(10, 0, 400);
        other.currentObj = 4;
        other.transform.position = new Vector3(20, 0, 400);
        Do("wait 0.1");
        Assert.True(car.IsRunnable && car.currentObj == 0);
        Assert.False(other.IsRunnable);
        // A car that has stopped at its last waypoint stays stopped when the player leaves it.
        Do("enter City_CarAI2 Truck_1", "leave City_CarAI2 Truck_1", "wait 0.1");
        Assert.False(other.IsRunnable);
    }

    [Fact]
    public void G13_Traffic_ResetToStartWhenStuckFiveSeconds()
    {
        Level(6);
        AICarDriving stuck = Find("City_CarAI3(Clone)").GetComponent<AICarDriving>();
        AICarDriving moved = Find("City_CarAI4(Clone)").GetComponent<AICarDriving>();
        // One car is blocked by the truck; the other is moved away, with its target set the same.
        Do("enter City_CarAI3 Truck_1");
        stuck.currentObj = moved.currentObj = 3;
        moved.transform.position = new Vector3(30, 0, 0);
        // Still blocked after three seconds, the first car is reset to the start and running again
        // at five.
        Do("wait 3");
        Assert.False(stuck.IsRunnable);
        Do("wait 2");
        Assert.True(stuck.IsRunnable && stuck.currentObj == 0);
        // The car that was moved keeps its waypoint index at that check.
        Assert.Equal(3, moved.currentObj);
        // Stuck later, it is reset at the next check.
        Do("wait 5");
        Assert.Equal(0, moved.currentObj);
    }

    [Fact]
    public void G14_PlayArea_MusicWhenSoundOn_QualityByDeviceModel()
    {
        Level(1);
        Assert.True(BGSound.Instance.BG_Music.isPlaying && !BGSound.Instance.BG_Sound.isPlaying);
        // With sound on, the play area plays its music rather than the menu sound, and the usual
        // device model gets quality level 3.
        Assert.Equal(3, QualitySettings.GetQualityLevel());

        Restart(("OneTimeCall123", 123), ("SoundSelected", 1));
        // Set before the level loads, this device model gets quality level 0; the music stays off
        // because sound is saved as off.
        SystemInfo.deviceModel = "iPad8,1";
        Level(1);
        // Set back once the level has loaded; the asserts below reflect the model used for the
        // load.
        SystemInfo.deviceModel = "Stand-in device";
        Assert.False(BGSound.Instance.BG_Music.isPlaying);
        Assert.Equal(0, QualitySettings.GetQualityLevel());
    }

    [Fact]
    public void G15_Space_PlaysLevelUpAtMainCamera()
    {
        Level(1);
        Engine.events.Clear();
        // Space plays the level-up sound at the main camera's position, and nothing else is
        // recorded.
        Do("key Space");
        Assert.Equal("sound LevelUp at " + Camera.main.transform.position, Engine.events.Single());
    }

    [Fact]
    public void G16_FpsLabel_ShowsRate_PauseWhilePaused()
    {
        Level(1);
        // The host draws one label: the frame rate, 60, while playing, and Pause once the pause
        // clip has ended.
        Assert.Equal("FPS :60", Engine.labels.Single());
        Do("tap GamePanel OnPauseClick", "wait 2");
        Assert.Equal("Pause", Engine.labels.Single());
    }

    [Fact]
    public void G17_Pedal_ShrinksWhilePressed_GrowsBackOnRelease()
    {
        Level(1);
        Transform pedal = Find("Pedal").transform;
        // Pressing shrinks the pedal's height to 0.6–0.75 within half a second; releasing grows it
        // back, partly within 0.05 seconds and to about 1 within a further second.
        Do("press Pedal", "wait 0.5");
        Assert.InRange(pedal.localScale.y, 0.6f, 0.75f);
        Do("release Pedal", "wait 0.05");
        Assert.InRange(pedal.localScale.y, 0.75f, 0.9f);
        Do("wait 1");
        Assert.InRange(pedal.localScale.y, 0.98f, 1.01f);
    }

    [Fact]
    public void G18_Return_MovesTheMovingObjectBy1000Over3Seconds()
    {
        Level(1);
        Transform moving = Ui.gamePlayPanel.movingObj;
        // Return moves the object 1000 along each axis over 3 seconds: about 500 in x at 1.5
        // seconds, ending exactly at (1000, 1000, 1000).
        Do("key Return", "wait 1.5");
        Assert.InRange(moving.position.x, 480, 520);
        Do("wait 2");
        Assert.Equal(Vector3.one * 1000, moving.position);
    }

    /// <summary>
    /// A rewarded ad asked for that can't show: the panel opens with its clip and no ad plays; Back
    /// closes it after its close clip.
    /// </summary>
    void Refused(string ask, MonoBehaviour panel, Animation clips, string clip)
    {
        // The log is cleared so the last assert sees only this attempt.
        Engine.events.Clear();
        Do(ask);
        Assert.True(panel.gameObject.activeSelf && clips.IsPlaying(clip + "Open"));
        // 0.6 seconds is enough for each open or close clip here to end before the next step.
        Do("wait 0.6", "tap " + panel.name + " BackClick");
        Assert.True(panel.gameObject.activeSelf && clips.IsPlaying(clip + "Close"));
        Do("wait 0.6");
        Assert.False(panel.gameObject.activeSelf);
        Assert.DoesNotContain("ad rewarded", Engine.events);
    }

    [Fact]
    public void G19_RewardedAdOffline_NoInternet_NotReady_TryAgain_InBothScenes_RateCloses()
    {
        Level(1);
        string chance = "tap GameCrashPanel OnGetChanceClick";
        string[] crash = Enumerable.Repeat("hit Truck_1 Block1", 10).ToArray();
        // Ten hits open the crash panel, whose second chance asks for a rewarded ad.
        Do(crash);
        Do("offline");
        Refused(chance, Ui.noInternetPanel, Ui.playAreaAlertAnimation, "NoInternet");
        // Back online the ad pays; a crash right after it finds the next ad still loading.
        Do("online", chance, "wait 0.1");
        Do(crash);
        Refused(chance, Ui.tryAgainPanel, Ui.playAreaAlertAnimation, "TryAgain");
        // By the time the refusal panel has closed, the next ad is ready, and the second chance
        // restores half the life.
        Do(chance, "wait 0.1");
        Assert.Equal(0.5f, Ui.gamePlayPanel.lifeFillImage.fillAmount);
        // The next ad's load fails offline.
        Do(crash);
        // Going offline for 0.6 seconds makes the pending ad's load fail, so the ad is still not
        // ready once back online.
        Do("offline", "wait 0.6", "online");
        Refused(chance, Ui.tryAgainPanel, Ui.playAreaAlertAnimation, "TryAgain");
        Assert.True(Shown("GameCrashPanel"));
        // Opened directly in the play area: Later closes through a clip, and Rate saves RateYes
        // and closes it too.
        Ui.rateUsPanel.Open();
        Do("tap RateUsPanel LaterButton");
        Assert.True(Ui.rateUsPanel.gameObject.activeSelf);
        Do("wait 0.6");
        Assert.False(Ui.rateUsPanel.gameObject.activeSelf);
        Ui.rateUsPanel.Open();
        Do("tap RateUsPanel RateClick", "wait 0.6");
        Assert.True(Int("RateYes") == 1 && !Ui.rateUsPanel.gameObject.activeSelf);

        Restart();
        UIManager menu = UIManager.Instance;
        // The menu's Increase money button goes through the same rewarded-ad path and the same
        // refusal panels.
        Do("tap SplashPanel OnStartClick", "wait 1", "offline");
        Refused("tap SelectTruckPanel OnIncreseMoney", menu.noInternetPanel, menu.uiAnimationClip, "NoInternet");
        // Two quick taps of Increase money: the first pays, the second finds the next ad loading.
        Do("online", "tap SelectTruckPanel OnIncreseMoney");
        Refused("tap SelectTruckPanel OnIncreseMoney", menu.tryAgainPanel, menu.uiAnimationClip, "TryAgain");
        Do("tap SelectTruckPanel OnIncreseMoney", "offline", "wait 0.6", "online");
        Refused("tap SelectTruckPanel OnIncreseMoney", menu.tryAgainPanel, menu.uiAnimationClip, "TryAgain");
        Do("tap SelectTruckPanel OnIncreseMoney", "wait 0.1");
        // Three paid taps at 100 each make 300.
        Assert.Equal(300, Int("TotalEarnedMoney"));
    }
}
