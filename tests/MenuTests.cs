/*
 * Plays the menu scene's splash, truck, mode and level-select screens through the host's typed
 * commands. After each step it checks saved ints, which panels are active, texts, textures, banner
 * positions and the host's recorded events. Each test begins from the fresh start the base class
 * makes, and Fresh starts again with chosen saved values plus the first-run mark. The ToTrucks,
 * ToModes and ToLevels arrays chain the taps that reach each screen. The helpers find objects by
 * name, so a panel counts as open only while its object is active.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Each one-second wait lets the outgoing panel's clip end; until then the old panel is still
    /// active, as the shop, settings and exit tests show.
    /// </summary>
    static readonly string[] ToTrucks = { "tap SplashPanel OnStartClick", "wait 1" };
    /// <summary>
    /// Built on ToTrucks, so a change to the first steps carries into every later path; ToModes
    /// ends on the mode screen and ToLevels on the level carousel.
    /// </summary>
    static readonly string[] ToModes = ToTrucks.Concat(new[] { "tap SelectTruckPanel DriveClick", "wait 1" }).ToArray();
    static readonly string[] ToLevels = ToModes.Concat(new[] { "tap ModeSelect1 OnLevelClick", "wait 1" }).ToArray();

    /// <summary>A new start from saved progress; the first-run seeding is marked done with it.</summary>
    void Fresh(params (string key, int value)[] saved) => Restart(saved.Prepend(("OneTimeCall123", 123)).ToArray());

    /// <summary>
    /// GameObject.Find returns only active objects, so Open asserts that each named panel is
    /// showing and Shut that it is hidden or gone.
    /// </summary>
    static void Open(params string[] panels) => Assert.All(panels, p => Assert.NotNull(Find(p)));
    static void Shut(params string[] panels) => Assert.All(panels, p => Assert.Null(Find(p)));
    /// <summary>
    /// Looks for a descendant by name under an active panel; GetComponentsInChildren without an
    /// argument skips inactive children, so null here also means the child is hidden. The
    /// null-conditional steps make a missing panel yield null instead of throwing.
    /// </summary>
    static GameObject Kid(string panel, string name) => Find(panel)?.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == name)?.gameObject;
    /// <summary>
    /// Text and Tex throw if the child is missing, so they suit only children that must be showing;
    /// Tex gives the name of a RawImage's texture.
    /// </summary>
    static string Text(string panel, string name) => Kid(panel, name).GetComponent<Text>().text;
    static string Tex(string panel, string name) => Kid(panel, name).GetComponent<RawImage>().texture.name;
    /// <summary>
    /// Matches a whole recorded entry, such as "clip shopOpen", "sound BG_Sound" or "ad
    /// interstitial", never a part of one.
    /// </summary>
    static bool Saw(string e) => Engine.events.Contains(e);
    /// <summary>
    /// Counts opened links of every kind, which lets the social, rate and offline tests check that
    /// no page was opened.
    /// </summary>
    static int Urls => Engine.events.Count(e => e.StartsWith("url "));
    static int Money => Int("TotalEarnedMoney");
    /// <summary>
    /// Compares positions in order, so Banners() with no arguments asserts that no banner is
    /// showing.
    /// </summary>
    static void Banners(params AdPosition[] at) => Assert.Equal(at, BannerView.Showing);
    /// <summary>
    /// Checks the loaded scene and the saved level number together, e.g. ("Load", 1) after picking
    /// level 1.
    /// </summary>
    static void Scene(string scene, int level) => Assert.Equal((scene, level), (Engine.scene, Int("LevelNo")));
    /// <summary>
    /// Levels are numbered from 1 while the carousel array starts at 0, so Level(3) reads
    /// instButtons[2].
    /// </summary>
    static LevelScript Level(int n) => SnapScrolling.instance.instButtons[n - 1].GetComponent<LevelScript>();

    [Fact]
    public void M1_FirstStart_SeedsPrefsShowsTruckCoinsAndPlaysSound()
    {
        // A start with no saved ints seeds SoundSelected 0 (sound on), one level counted as
        // completed and the first-run mark 123.
        Assert.Equal((0, 1, 123), (Int("SoundSelected"), Int("TotalLevelCompleted"), Int("OneTimeCall123")));
        // No truck is saved, so the first model shows and the second stays hidden.
        Open("TruckModel1");
        Shut("TruckModel2");
        Assert.Equal("0", Text("SplashPanel", "Money"));
        // With sound saved as 0 the background sound is both recorded as played and still playing.
        Assert.True(Saw("sound BG_Sound") && BGSound.Instance.BG_Sound.isPlaying);
    }

    [Fact]
    public void M1_SavedProfile_KeptAndShown_SilentWhenSoundOff()
    {
        // SoundSelected 1 means sound off, and SelectedTruck counts from 0, so a saved 2 shows
        // TruckModel3 and hides the other three.
        Fresh(("SoundSelected", 1), ("TotalLevelCompleted", 7), ("SelectedTruck", 2), ("TotalEarnedMoney", 750));
        Assert.Equal((1, 7), (Int("SoundSelected"), Int("TotalLevelCompleted")));
        Open("TruckModel3");
        Shut("TruckModel1", "TruckModel2", "TruckModel4");
        Assert.Equal("750", Text("SplashPanel", "Money"));
        Assert.False(Saw("sound BG_Sound") || BGSound.Instance.BG_Sound.isPlaying);
        // With sound off, the settings panel shows its SoundOff child and hides SoundOn.
        Do("tap SplashPanel OnSettingOpen");
        Assert.Equal((true, false), (Kid("SettingPanel", "SoundOff") != null, Kid("SettingPanel", "SoundOn") != null));
    }

    [Fact]
    public void M2_ShopPrices_StorePricesAndTopBannerAfterOneSecond()
    {
        // The top banner appears between 0.5 and 1.1 seconds after start: there is none after half
        // a second, and one after the further 0.6.
        Do("wait 0.5");
        Banners();
        Do("wait 0.6", "tap SplashPanel OnCoinPurchaseClick");
        Banners(AdPosition.Top);
        // Each coin pack's price label shows the store's price, for Price1000, Price2500 and
        // Price4000 in that order.
        Assert.Equal(new[] { "$0.99", "$1.99", "$2.99" }, new[] { "1000", "2500", "4000" }.Select(n => Text("ShopPanel", "Price" + n)));
    }

    [Fact]
    public void M3_Shop_OpensAndClosesAfterItsClip()
    {
        Do("tap SplashPanel OnCoinPurchaseClick");
        Open("ShopPanel", "SplashPanel");
        Assert.True(Saw("clip shopOpen"));
        // Tapping close starts the close clip but leaves the shop active; only after the
        // one-second wait is it gone, with the splash still active beneath it.
        Do("tap ShopPanel OnShopClose");
        Open("ShopPanel");
        Do("wait 1");
        Shut("ShopPanel");
        Open("SplashPanel");
    }

    [Fact]
    public void M4_StorePurchases_RefusedUnpaid_GrantNothing()
    {
        // Unpaid purchases are tried from both places the store is reached: the three coin packs
        // in the shop, then, after closing it, Remove Ads and Unlock All on the truck screen.
        Do("wait 1", "tap SplashPanel OnCoinPurchaseClick", "click Buy1000", "click Buy2500", "click Buy4000", "tap ShopPanel OnShopClose", "wait 1");
        Do(ToTrucks);
        Do("tap SelectTruckPanel RightTruckSelectionClick", "click RemoveAds", "click UnlockAllTrucks");
        // One failed purchase event for each of the five buttons tapped.
        Assert.Equal(5, Engine.events.Count(e => e.StartsWith("purchase ") && e.EndsWith(" failed")));
        Assert.Equal((0, "0"), (Money, Text("SelectTruckPanel", "Money")));
        Assert.Equal((0, 0, 0), (Int("RemoveAdComplete"), Int("UnlockAllTruck"), Int("Truck2")));
        // Nothing changes on screen either: the Remove Ads button and the truck lock remain, and
        // the top banner still shows.
        Assert.NotNull(Kid("SelectTruckPanel", "RemoveAds"));
        Assert.NotNull(Kid("SelectTruckPanel", "Lock"));
        Banners(AdPosition.Top);
    }

    [Fact]
    public void M4_StorePurchases_PaidGrantCoinsRemoveAdsAndUnlockAll()
    {
        // Makes the store accept purchases for the rest of this test.
        CodelessIAPStoreListener.pays = true;
        Do("wait 1", "tap SplashPanel OnCoinPurchaseClick", "click Buy1000");
        Assert.Equal("1000", Text("SplashPanel", "Money"));
        Do("click Buy2500", "click Buy4000");
        // The packs add up: 1000 + 2500 + 4000 = 7500, saved and shown on the splash.
        Assert.Equal((7500, "7500"), (Money, Text("SplashPanel", "Money")));
        Do("tap ShopPanel OnShopClose", "wait 1");
        Do(ToTrucks);
        Do("click RemoveAds");
        // A paid Remove Ads saves RemoveAdComplete as 2, hides its button and takes the banner
        // down at once.
        Assert.Equal(2, Int("RemoveAdComplete"));
        Assert.Null(Kid("SelectTruckPanel", "RemoveAds"));
        Banners();
        Do("tap SelectTruckPanel RightTruckSelectionClick", "click UnlockAllTrucks");
        // Unlock All sets every truck key and UnlockAllTruck to 1 and hides both its own button
        // and the lock.
        Assert.All(new[] { "Truck1", "Truck2", "Truck3", "Truck4", "UnlockAllTruck" }, k => Assert.Equal(1, Int(k)));
        Assert.Null(Kid("SelectTruckPanel", "UnlockAllTrucks"));
        Assert.Null(Kid("SelectTruckPanel", "Lock"));
        // The log is cleared so the check below sees only the trip through the mode screen and
        // back home, where the truck screen's Back shows an interstitial when ads are not removed.
        Engine.events.Clear();
        Do("tap SelectTruckPanel DriveClick", "wait 1", "tap ModeSelect1 BackModeClick", "wait 1", "tap SelectTruckPanel BackClick", "wait 1");
        Open("SplashPanel");
        Banners();
        Assert.False(Saw("ad interstitial"));

        // A later start with only RemoveAdComplete saved keeps banners off and the button hidden,
        // so the purchase lasts through that saved int alone.
        Fresh(("RemoveAdComplete", 2));
        Do(ToTrucks);
        Banners();
        Assert.Null(Kid("SelectTruckPanel", "RemoveAds"));
    }

    [Fact]
    public void M5_Settings_ControlChoiceAndSoundToggle()
    {
        Do("tap SplashPanel OnSettingOpen");
        Open("SettingPanel");
        // Checks that the saved choice, RCC_Settings' controller and the three option textures
        // agree; the textures are read in the order Wheel, Gyro, Touch.
        void Control(int saved, RCC_Settings.MobileController c, params string[] textures)
        {
            Assert.Equal((saved, c), (Int("ControlSelected"), RCC_Settings.Instance.mobileController));
            Assert.Equal(textures, new[] { "Wheel", "Gyro", "Touch" }.Select(n => Tex("SettingPanel", n)));
        }
        // With nothing saved the steering wheel is chosen: 0 and SteeringWheel.
        Control(0, RCC_Settings.MobileController.SteeringWheel, "WheelOn", "GyroOff", "TouchOff");
        // OnControlClick takes the option index: 1 selects gyro and 2 selects touch.
        Do("tap SettingPanel OnControlClick 1");
        Control(1, RCC_Settings.MobileController.Gyro, "WheelOff", "GyroOn", "TouchOff");
        Do("tap SettingPanel OnControlClick 2");
        Control(2, RCC_Settings.MobileController.TouchScreen, "WheelOff", "GyroOff", "TouchOn");

        // The sound button toggles. The first tap saves 1 and stops the background sound; the
        // second saves 0 and plays it again, with the SoundOn and SoundOff children swapped each
        // time.
        Do("tap SettingPanel OnSoundClick");
        Assert.Equal((1, false), (Int("SoundSelected"), BGSound.Instance.BG_Sound.isPlaying));
        Assert.Equal((true, false), (Kid("SettingPanel", "SoundOff") != null, Kid("SettingPanel", "SoundOn") != null));
        Do("tap SettingPanel OnSoundClick");
        Assert.Equal((0, true), (Int("SoundSelected"), BGSound.Instance.BG_Sound.isPlaying));
        Assert.Equal((false, true), (Kid("SettingPanel", "SoundOff") != null, Kid("SettingPanel", "SoundOn") != null));

        // Closing plays a clip first, so the panel stays active until the wait.
        Do("tap SettingPanel OnSettingClose");
        Open("SettingPanel");
        Do("wait 1");
        Shut("SettingPanel");
    }

    [Fact]
    public void M5_SavedControl_AppliedWhenSettingsOpenOnNextStart()
    {
        // RCC_Settings outlives a restart: set touch first, so gyro below comes from the saved choice.
        Do("tap SplashPanel OnSettingOpen", "tap SettingPanel OnControlClick 2");
        // This start saves gyro while RCC_Settings still holds touch from before the restart.
        Fresh(("OneTimeCall", 123), ("ControlSelected", 1));
        Do("tap SplashPanel OnSettingOpen");
        // Opening settings applies the saved choice to RCC_Settings, which is why gyro shows here.
        Assert.Equal(RCC_Settings.MobileController.Gyro, RCC_Settings.Instance.mobileController);
        Assert.Equal(("GyroOn", 1), (Tex("SettingPanel", "Gyro"), Int("ControlSelected")));
    }

    [Fact]
    public void M6_ExitPanel_NoClosesAfterClip_YesQuits()
    {
        // No plays the exit panel's close clip before hiding it and quits nothing; Yes sets the
        // host's quit flag at once.
        Do("tap SplashPanel OnQuitClick", "tap ExitPanel NoButtonClick");
        Open("ExitPanel");
        Do("wait 1");
        Shut("ExitPanel");
        Assert.False(Engine.quit);
        Do("tap SplashPanel OnQuitClick", "tap ExitPanel YesButtonClick");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void M7_Links_OpenTheAdsScriptsUrls_PosterCloses()
    {
        var ads = GoogleMobileAdsDemoScript.Instance;
        // Sound events are dropped, so only links and clips are compared, in the order they were
        // recorded.
        string[] Seen() => Engine.events.Where(e => !e.StartsWith("sound")).ToArray();
        Do("tap SplashPanel OnMoreGameClick", "tap SplashPanel OnRateUsClick", "tap SplashPanel PosterClick", "tap SplashPanel ClosePoster");
        // More games, Rate us and the poster each open a URL field of the ads script; the poster
        // tap and its close tap both play MarketingClose.
        Assert.Equal(new[] { "url " + ads.moreGamesURL, "url " + ads.rateUsURL, "url " + ads.applinkURL, "clip MarketingClose", "clip MarketingClose" }, Seen());
    }

    [Fact]
    public void M8_RatePrompt_BackHomeAfterFinishedLevel_OpensThenLaterCloses()
    {
        Do(ToLevels);
        // Level 1 is driven to its end: the enter commands pass the three checkpoints in order and
        // then the finish.
        Do("click 1", "wait 1", "tap MissionPanel OkClick", "speed 60", "wait 5", "enter Truck_1 CheckPoint1", "enter Truck_1 CheckPoint2",
           "enter Truck_1 CheckPoint3", "enter Truck_1 Finish", "tap LevelCompletePanel OnHomeButtonClick", "wait 0.4");
        // Home reaches the splash within 0.4 seconds, but the rate prompt opens only in the next
        // 0.2.
        Assert.Equal("Splash", Engine.scene);
        Shut("RateUsPanel");
        Do("wait 0.2");
        Open("RateUsPanel");
        // Once the prompt has opened, RateClick reads 0.
        Assert.Equal(0, Int("RateClick"));
        // Later closes the prompt through a clip, like the other panels; it saves no RateYes and
        // opens no link.
        Do("tap RateUsPanel LaterButton");
        Open("RateUsPanel");
        Do("wait 1");
        Shut("RateUsPanel");
        Assert.Equal((0, 0), (Int("RateYes"), Urls));
    }

    [Fact]
    public void M8_RatePrompt_RateSavesYesAndOpensStore_NeverAfterRated()
    {
        // With RateClick already 1, the prompt opens on the splash within 0.6 seconds, without
        // playing a level.
        Fresh(("RateClick", 1));
        Do("wait 0.6", "tap RateUsPanel RateClick", "wait 1");
        Shut("RateUsPanel");
        // Rate saves RateYes as 1, opens the rate URL and closes the panel.
        Assert.Equal(1, Int("RateYes"));
        Assert.True(Saw("url " + GoogleMobileAdsDemoScript.Instance.rateUsURL));
        // Once RateYes is saved, the same RateClick no longer opens the prompt.
        Fresh(("RateClick", 1), ("RateYes", 1));
        Do("wait 1");
        Shut("RateUsPanel");
    }

    [Fact]
    public void M9_Start_OrbitOnThenTruckScreenAfterSplashOut()
    {
        // The orbit camera is off on the splash; the Start tap itself turns it on along with
        // camera control.
        Assert.False(RotateCamera.instance.enabled);
        Do("tap SplashPanel OnStartClick");
        Assert.True(RotateCamera.instance.enabled && UIManager.Instance.canControlCamera);
        Open("SplashPanel");
        Shut("SelectTruckPanel");
        // The splash stays active until its SplashOut clip ends; then the truck screen shows and
        // its SelectCarIn clip has played.
        Do("wait 1");
        Shut("SplashPanel");
        Open("SelectTruckPanel");
        Assert.True(Saw("clip SplashOut") && Saw("clip SelectCarIn"));
    }

    [Fact]
    public void M10_TruckScreen_FirstOpenSeedsAndBackReturnsHome()
    {
        Do(ToTrucks);
        // The first visit to the truck screen seeds Truck1 as owned, Truck2 as locked,
        // SetTruckValue as 123 and a best time of 1000 for each of the 30 levels.
        Assert.Equal((1, 0, 123), (Int("Truck1"), Int("Truck2"), Int("SetTruckValue")));
        Assert.All(Enumerable.Range(1, 30), i => Assert.Equal(1000f, PlayerPrefs.GetFloat("LevelTime" + i)));
        Assert.Null(Kid("SelectTruckPanel", "Lock"));
        // Back to the splash turns the orbit camera off and shows an interstitial ad.
        Do("tap SelectTruckPanel BackClick", "wait 1");
        Open("SplashPanel");
        Shut("SelectTruckPanel");
        Assert.False(RotateCamera.instance.enabled);
        Assert.True(Saw("ad interstitial"));
    }

    [Fact]
    public void M10_TruckSelection_WrapsBothWays()
    {
        Do(ToTrucks);
        // The four trucks are indexed 0 to 3: left from 0 wraps to 3, and right from 3 wraps back
        // to 0.
        Do("tap SelectTruckPanel LeftTruckSelectionClick");
        Assert.Equal(3, Int("SelectedTruck"));
        Open("TruckModel4");
        Shut("TruckModel1");
        Assert.NotNull(Kid("SelectTruckPanel", "Lock"));
        // Truck index 3 is locked here and priced 3000.
        Assert.Equal("3000", Text("SelectTruckPanel", "Price"));
        Do("tap SelectTruckPanel RightTruckSelectionClick");
        Assert.Equal(0, Int("SelectedTruck"));
        Open("TruckModel1");
        Shut("TruckModel4");
        Assert.Null(Kid("SelectTruckPanel", "Lock"));
    }

    [Fact]
    public void M10_BuyTruck_TakesPriceAndUnlocks_ExactBalanceBuysTheLast()
    {
        // The prices seen in this test are 1000, 2000 and 3000 for trucks 2, 3 and 4, so 6000 buys
        // all three with nothing left.
        Fresh(("TotalEarnedMoney", 6000));
        Do(ToTrucks);
        Do("tap SelectTruckPanel RightTruckSelectionClick", "tap SelectTruckPanel buyClick");
        // 6000 − 1000 = 5000, saved and shown, and the lock is hidden.
        Assert.Equal((5000, 1, "5000"), (Money, Int("Truck2"), Text("SelectTruckPanel", "Money")));
        Assert.Null(Kid("SelectTruckPanel", "Lock"));
        Do("tap SelectTruckPanel RightTruckSelectionClick", "tap SelectTruckPanel buyClick", "tap SelectTruckPanel RightTruckSelectionClick");
        // After truck 3 (5000 − 2000 = 3000), UnlockAllTruck is still 0 because truck 4 is not yet
        // owned.
        Assert.Equal((3000, 0), (Money, Int("UnlockAllTruck")));
        Do("tap SelectTruckPanel buyClick");
        // 3000 − 3000 = 0: a balance equal to the price buys the truck without the No Money panel,
        // and owning all four sets UnlockAllTruck.
        Assert.Equal((0, 1, 1), (Money, Int("Truck4"), Int("UnlockAllTruck")));
        Shut("NoMoneyPanel");
    }

    [Fact]
    public void M10_BuyTruck_TooFewCoins_NoMoneyPanelTakesNothing()
    {
        // 999 is one short of truck 2's price of 1000.
        Fresh(("TotalEarnedMoney", 999));
        Do(ToTrucks);
        Do("tap SelectTruckPanel RightTruckSelectionClick", "tap SelectTruckPanel buyClick");
        Open("NoMoneyPanel");
        Assert.Equal((999, 0), (Money, Int("Truck2")));
        Assert.NotNull(Kid("SelectTruckPanel", "Lock"));
        // The alert closes through its clip, hence the wait before the check.
        Do("tap NoMoneyPanel OnAlertClose", "wait 1");
        Shut("NoMoneyPanel");
    }

    [Fact]
    public void M10_Drive_LockedTruckAlerts_OwnedTruckOpensModes()
    {
        Do(ToTrucks);
        // Truck index 3 is locked, so Drive shows UnlockTruckAlert and stays on the truck screen.
        Do("tap SelectTruckPanel LeftTruckSelectionClick", "tap SelectTruckPanel DriveClick", "wait 1");
        Open("UnlockTruckAlert", "SelectTruckPanel");
        Shut("ModeSelect1");
        Do("tap UnlockTruckAlert OnAlertClose", "wait 1");
        Shut("UnlockTruckAlert");
        // Back on truck 0, which is owned, Drive opens the mode screen and moves the banner to the
        // bottom.
        Do("tap SelectTruckPanel RightTruckSelectionClick", "tap SelectTruckPanel DriveClick", "wait 1");
        Open("ModeSelect1");
        Shut("SelectTruckPanel");
        Banners(AdPosition.Bottom);
    }

    [Fact]
    public void M11_FreeCoins_SocialPays300_WatchAdPays50_BackCloses()
    {
        Do(ToTrucks);
        // Facebook pays 300 at once, saves FacebookLike as 1 and opens one link, while the
        // free-coin panel stays open.
        Do("tap SelectTruckPanel FreeCashClick", "click Facebook");
        Open("FreeCoinPanel");
        Assert.Equal((300, 1, 1), (Money, Int("FacebookLike"), Urls));
        // The watched ad pays 50 more, 300 + 50 = 350, and the truck screen's label follows.
        Do("tap FreeCoinPanel WatchAd");
        Assert.True(Saw("ad rewarded"));
        Assert.Equal((350, "350"), (Money, Text("SelectTruckPanel", "Money")));
        // Back keeps the panel active for its close clip; it is hidden after the wait.
        Do("tap FreeCoinPanel BackButton");
        Open("FreeCoinPanel");
        Do("wait 1");
        Shut("FreeCoinPanel");
    }

    [Fact]
    public void M11_SocialRewards_OncePerButton_DisabledButtonPaysNothing()
    {
        string[] social = { "Facebook", "Instagram", "YouTube" };
        Do(ToTrucks);
        // Three social buttons at 300 each make 900 coins and three links.
        Do("tap SelectTruckPanel FreeCashClick", "click Facebook", "click Instagram", "click YouTube");
        Assert.Equal((900, 3), (Money, Urls));
        // After paying, each button is no longer interactable and its Reward child is hidden, so
        // further clicks pay nothing and open nothing.
        Assert.All(social, s => Assert.False(Find(s).GetComponent<Button>().interactable));
        Assert.All(social, s => Assert.Null(Kid(s, "Reward")));
        Do("click Facebook", "click Instagram", "click YouTube");
        Assert.Equal((900, 3), (Money, Urls));

        // A saved InstagramFollow alone is enough: that button pays and opens nothing, while
        // Facebook, not saved, stays interactable.
        Fresh(("InstagramFollow", 1));
        Do(ToTrucks);
        Do("tap SelectTruckPanel FreeCashClick", "click Instagram");
        Assert.Equal((0, 0), (Money, Urls));
        Assert.True(Find("Facebook").GetComponent<Button>().interactable);
    }

    [Fact]
    public void M11_Facebook_OpensTheAppWhenInstalled()
    {
        const string app = "com.facebook.katana";
        // installedPackages is static, so the finally removes the package even when a step throws,
        // keeping it out of later tests.
        AndroidJavaObject.installedPackages.Add(app);
        try
        {
            Do(ToTrucks);
            Do("tap SelectTruckPanel FreeCashClick", "click Facebook");
        }
        finally
        {
            AndroidJavaObject.installedPackages.Remove(app);
        }
        // With the app installed, the single link opened is not a web address, and the 300 is
        // still paid.
        Assert.DoesNotContain("http", Assert.Single(Engine.events, e => e.StartsWith("url ")));
        Assert.Equal(300, Money);
    }

    [Fact]
    public void M11_Offline_NoInternetPanelAndNothingPaid()
    {
        Do(ToTrucks);
        // Every paying button is tried after going offline, with 0.1 seconds left for the ad
        // request.
        Do("tap SelectTruckPanel FreeCashClick", "offline", "click Facebook", "click Instagram", "click YouTube", "tap FreeCoinPanel WatchAd", "wait 0.1");
        Open("NoInternetPanel");
        Assert.Equal((0, 0, 0, 0), (Money, Int("FacebookLike"), Int("InstagramFollow"), Int("YoutubeSubscribe")));
        Assert.Equal((0, false), (Urls, Saw("ad rewarded")));
        // Offline taps save no key and leave Facebook interactable, so its reward can still be
        // claimed once back online.
        Assert.True(Find("Facebook").GetComponent<Button>().interactable);
        Do("tap NoInternetPanel BackClick", "wait 1");
        Shut("NoInternetPanel");
        // Online again, the same Facebook click pays its 300.
        Do("online", "click Facebook");
        Assert.Equal(300, Money);
    }

    [Fact]
    public void M12_IncreaseMoney_Pays100AfterRewardedAd()
    {
        Do(ToTrucks);
        // The rewarded ad is recorded, and 100 coins are then saved and shown.
        Do("tap SelectTruckPanel OnIncreseMoney");
        Assert.True(Saw("ad rewarded"));
        Assert.Equal((100, "100"), (Money, Text("SelectTruckPanel", "Money")));
    }

    [Fact]
    public void M13_MoreGamesSigns_OpenDifferentStorePages()
    {
        Do(ToTrucks);
        // touch n taps the nth more-games sign; Assert.Single confirms only one link has been
        // opened so far.
        Do("touch 1");
        string first = Assert.Single(Engine.events, e => e.StartsWith("url "));
        // The orbit drifts about 5 degrees a second; sign 2 stands 60 degrees on.
        Do("wait 11", "touch 2");
        // Eleven seconds of drift at about 5 degrees a second turn the orbit some 55 degrees,
        // which brings the second sign in reach; the last link is its page.
        string second = Engine.events.Last(e => e.StartsWith("url "));
        // Both links are Play Store detail pages, and the two pages differ.
        Assert.All(new[] { first, second }, u => Assert.StartsWith("url https://play.google.com/store/apps/details?id=", u));
        Assert.NotEqual(first, second);
    }

    [Fact]
    public void M14_MenuCamera_DriftsAndFollowsDragWhileControlIsOn()
    {
        var cam = RotateCamera.instance;
        Do("wait 1");
        // Without camera control the orbit does not drift: a second on the splash leaves it at 0.
        Assert.Equal(0, cam.smoothedOrbitX);
        Do(ToTrucks);
        // ToTrucks ends with one second of drift at about 5 degrees a second, hence the range 4.5
        // to 5.5.
        Assert.InRange(cam.smoothedOrbitX, 4.5f, 5.5f);
        float x = cam.smoothedOrbitX;
        // 30 moves add half the dragged pixels as degrees; no drift while a finger is down.
        Do("drag 120 0");
        // A 120-pixel drag across adds 120 / 2 = 60 degrees, with no drift added during the drag.
        Assert.Equal(x + 60, cam.smoothedOrbitX, 3);
        Do("drag 0 300");
        // Both vertical drags are long enough to reach a limit: the height stops at minOrbitY one
        // way and at maxOrbitY the other, so it is clamped in both directions.
        Assert.Equal(cam.minOrbitY, cam.smoothedOrbitY);
        Do("drag 0 -600");
        Assert.Equal(cam.maxOrbitY, cam.smoothedOrbitY);
        Do("wait 2");
        Assert.True(cam.orbitX > x && cam.orbitY > 0);
        // Drive turns camera control off, so the same drag afterwards leaves the orbit exactly
        // where it was.
        Do("tap SelectTruckPanel DriveClick", "wait 1");
        x = cam.smoothedOrbitX;
        Do("drag 120 0");
        Assert.Equal(x, cam.smoothedOrbitX);
    }

    [Fact]
    public void M15_ModeScreen_BackToTrucks_LevelOpensLevelSelect()
    {
        Do(ToModes);
        // Back from the modes returns to the truck screen, turns camera control back on and puts
        // the banner at the top.
        Do("tap ModeSelect1 BackModeClick", "wait 1");
        Open("SelectTruckPanel");
        Shut("ModeSelect1");
        Assert.True(UIManager.Instance.canControlCamera);
        Banners(AdPosition.Top);
        // The level button saves Mode 1 at the tap itself; the level panel replaces the modes only
        // after the one-second clip.
        Do("tap SelectTruckPanel DriveClick", "wait 1", "tap ModeSelect1 OnLevelClick");
        Assert.Equal(1, Int("Mode"));
        Do("wait 1");
        Open("SelectLevel_Panel");
        Shut("ModeSelect1");
    }

    [Fact]
    public void M15_FreeMode_LockedAt15Levels_LoadsModeTwoAt16()
    {
        // Free mode needs more than 15 completed levels. At 15 its lock shows, and tapping it only
        // opens FreeModeAlert, leaving the scene and Mode unchanged.
        Fresh(("TotalLevelCompleted", 15));
        Do(ToModes);
        Assert.NotNull(Kid("ModeSelect1", "FreeModeLock"));
        Do("tap ModeSelect1 OnModeClick", "wait 1");
        Open("FreeModeAlert");
        Assert.Equal(("Splash", 0), (Engine.scene, Int("Mode")));
        Do("tap FreeModeAlert OnAlertClose", "wait 1");
        Shut("FreeModeAlert");

        // At 16 the lock is hidden, and the tap loads the Load scene at once, saving Mode 2.
        Fresh(("TotalLevelCompleted", 16));
        Do(ToModes);
        Assert.Null(Kid("ModeSelect1", "FreeModeLock"));
        Do("tap ModeSelect1 OnModeClick");
        Assert.Equal(("Load", 2), (Engine.scene, Int("Mode")));
    }

    [Fact]
    public void M16_LevelSelect_BackToModesWithInterstitial_CentredLevelClickLoadsIt()
    {
        Do(ToLevels);
        // The level carousel shows the bottom banner; Back shows an interstitial and moves the
        // banner to the top.
        Banners(AdPosition.Bottom);
        Do("tap SelectLevel_Panel BackLevelClick");
        Open("SelectLevel_Panel");
        Do("wait 1");
        Open("ModeSelect1");
        Shut("SelectLevel_Panel");
        Assert.True(Saw("ad interstitial"));
        Banners(AdPosition.Top);
        // click 1 taps level 1, which is centred at the start; it loads that level and removes the
        // banners.
        Do("tap ModeSelect1 OnLevelClick", "wait 1", "click 1");
        Scene("Load", 1);
        Banners();
    }

    [Fact]
    public void M16_Carousel_ArtStarsLocksAndSnapToNearest()
    {
        // Three completed levels, with 3 stars saved for level 1 and 1 star for level 2.
        Fresh(("TotalLevelCompleted", 3), ("LevelStar1", 3), ("LevelStar2", 1));
        Do(ToLevels);
        Assert.Equal(30, SnapScrolling.instance.instButtons.Length);
        // Each level has three star images: level 1 shows three StarOn, and level 2 one StarOn
        // followed by two StarOff.
        Assert.Equal(new[] { "StarOn", "StarOn", "StarOn", "StarOn", "StarOff", "StarOff" }, new[] { 1, 2 }.SelectMany(n => Level(n).stars.Select(s => s.texture.name)));
        // Level 3 is open with its own art; level 4 shows its locked art and lock image, no stars,
        // and its number.
        Assert.Equal(new[] { "Level3", "LevelLocked4" }, new[] { 3, 4 }.Select(n => Level(n).BG.texture.name));
        Assert.Equal((false, true, false, "4"), (Level(3).lockImage.gameObject.activeSelf, Level(4).lockImage.gameObject.activeSelf, Level(4).stars[0].gameObject.activeSelf, Level(4).levelNo.text));
        Assert.All(new[] { 1, 2, 3 }, n => Assert.Null(Kid("SelectLevel_Panel", "Lock" + n)));
        // Lock4 is hidden too: LevelPanel hides lock image i once TotalLevelCompleted >= i.
        Assert.All(Enumerable.Range(5, 26), n => Assert.NotNull(Kid("SelectLevel_Panel", "Lock" + n)));
        // The buttons sit 400 apart, as the −400 below shows. A scroll of −500 settles on button 1
        // at −400, the nearer stop; a further −300 reaches −700 and settles on button 2 at −800.
        Do("scroll -500", "wait 2");
        Assert.Equal(1, SnapScrolling.instance.SelectedButtonID);
        Assert.Equal(-400, SnapScrolling.instance.GetComponent<RectTransform>().anchoredPosition.x, 0);
        Do("scroll -300", "wait 2");
        Assert.Equal(2, SnapScrolling.instance.SelectedButtonID);
    }

    [Fact]
    public void M16_LockedOrOffCentreLevel_ClickDoesNothing()
    {
        Do(ToLevels);
        // Scrolling −400 centres level 2, which is locked with one level done. Clicking it,
        // clicking level 1 off centre and the Level_Click tap all leave the splash scene and
        // LevelNo 0.
        Do("scroll -400", "wait 2", "click 2", "click 1", "tap SelectLevel_Panel Level_Click", "wait 1");
        Scene("Splash", 0);
        Open("SelectLevel_Panel");
        // Scrolling back centres level 1, and the same tap now loads it.
        Do("scroll 400", "wait 2", "tap SelectLevel_Panel Level_Click");
        Scene("Load", 1);
    }

    [Fact]
    public void M16_Levels26To30_PlayARandomLevel1To24()
    {
        // With all 30 levels done, levels past 25 start a random level instead of their own.
        Fresh(("TotalLevelCompleted", 30));
        Do(ToLevels);
        // −10400 / 400 = 26 steps, which centres index 26, level 27, so the click lands on the
        // centred button.
        Do("scroll -10400", "wait 3", "click 27");
        Assert.Equal("Load", Engine.scene);
        Assert.InRange(Int("LevelNo"), 1, 24);
        Fresh(("TotalLevelCompleted", 30));
        Do(ToLevels);
        // SelectLevel picks the level without scrolling and gives the same random range.
        Do("tap SelectLevel_Panel SelectLevel 28");
        Assert.Equal("Load", Engine.scene);
        Assert.InRange(Int("LevelNo"), 1, 24);
    }

    [Fact]
    public void M17_BackgroundSound_OneObjectAcrossScenes()
    {
        // The background sound object held at start must be the same one after a round trip
        // through the Load scene, with only one root object carrying BGSound.
        BGSound first = BGSound.Instance;
        Do(ToLevels);
        Do("click 1", "wait 1");
        Assert.Equal("Load", Engine.scene);
        Do("tap GamePanel OnPauseClick", "wait 1", "tap PausePanel OnHomeButtonClick", "wait 1");
        Assert.Equal("Splash", Engine.scene);
        Assert.Same(first, BGSound.Instance);
        Assert.Single(Engine.Roots(), g => g.GetComponent<BGSound>() != null);
    }
}
