// The engine scenes this example stands in for, built in code: the menu "Splash", the gameplay
// "Load" and the prefabs under Resources that GameManager loads. Every serialized field gets an
// object or a plain value; textures are blank placeholders with names; panels that start closed
// are built inactive. Nothing here does the game's own work.
using System;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Sets the number of levels built in each mode and the length of the per-level truck and
    /// trolley arrays in Play. The carousel, lock and time arrays are sized 30 separately.
    /// </summary>
    public const int Levels = 25;

    public static void Register()
    {
        // Each scene is handed over as a builder method under the name that SceneManager.LoadScene
        // uses; Session, for example, loads "Splash".
        Engine.RegisterScene("Splash", Menu);
        Engine.RegisterScene("Load", Play);
        // Builds five prefabs per level for both modes, 2 × 25 = 50 sets, inside the callback
        // given to Engine.Build.
        Engine.Build(() =>
        {
            foreach (string mode in new[] { "LevelMode", "FreeMode" })
                for (int n = 1; n <= Levels; n++)
                    Level(mode, n);
        });
        // Each product gets an id and a price string. The purchase buttons in Menu are given the
        // same ids, so a change must be made in both places.
        CodelessIAPStoreListener.Instance.AddProduct("com.christmashillclimbtruck.1000coin", "$0.99");
        CodelessIAPStoreListener.Instance.AddProduct("com.christmashillclimbtruck.2500coin", "$1.99");
        CodelessIAPStoreListener.Instance.AddProduct("com.christmashillclimbtruck.4000coin", "$2.99");
        CodelessIAPStoreListener.Instance.AddProduct("com.christmashillclimbtruck.removeads", "$1.49");
        CodelessIAPStoreListener.Instance.AddProduct("com.christmashillclimbtruck.unlockalltrucks", "$3.99");
    }

    static GameObject Go(string name, Transform parent, bool active = true, string tag = "Untagged")
    {
        // The object is parented before SetActive, so a panel built with active false is inactive
        // from the start. A null parent makes a scene root.
        var g = new GameObject(name) { tag = tag };
        g.transform.parent = parent;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Creates the named object and returns the component added to it.
    /// </summary>
    static T Add<T>(string name, Transform parent, bool active = true) where T : Component => Go(name, parent, active).AddComponent<T>();

    static Text Text(string name, Transform parent, string text = "")
    {
        Text t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    static RawImage Raw(string name, Transform parent, string texture, bool active = true)
    {
        RawImage r = Add<RawImage>(name, parent, active);
        r.texture = Tex(texture);
        return r;
    }

    /// <summary>
    /// The texture carries only a name, which is what Screen prints for a RawImage.
    /// </summary>
    static Texture Tex(string name) => new Texture { name = name };

    static Texture[] Texs(params string[] names) => names.Select(Tex).ToArray();

    /// <summary>
    /// A null action leaves onClick empty. Purchase relies on this, since its buttons act through
    /// the IAPButton completion event instead.
    /// </summary>
    static Button Button(string name, Transform parent, UnityAction onClick)
    {
        Button b = Add<Button>(name, parent);
        if (onClick != null)
            b.onClick.AddListener(onClick);
        return b;
    }

    static Collider Box(GameObject g, float x, float y, float z, bool trigger = false)
    {
        // Touchable and trigger objects all get this Collider with a box size, and Session's touch
        // and screen commands look for exactly this component.
        Collider c = g.AddComponent<Collider>();
        c.size = new Vector3(x, y, z);
        c.isTrigger = trigger;
        return c;
    }

    static GameObject Place(GameObject g, float x, float y, float z)
    {
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    static AudioSource Audio(string name, Transform parent)
    {
        AudioSource a = Add<AudioSource>(name, parent);
        a.clip = new AudioClip { name = name };
        return a;
    }

    static IAPButton Purchase(string name, Transform parent, string productId, UnityAction paid)
    {
        // The completion listener drops the product argument and just calls paid, so each button
        // is tied to its own reward method.
        IAPButton p = Button(name, parent, null).gameObject.AddComponent<IAPButton>();
        p.productId = productId;
        p.onPurchaseComplete.AddListener(product => paid());
        return p;
    }

    /// <summary>
    /// Three on/off texture pairs in the same wheel, gyro and touch order as the images from
    /// ControlImages; every panel here that takes one array also gets the other.
    /// </summary>
    static Texture[] ControlTextures() => Texs("WheelOn", "WheelOff", "GyroOn", "GyroOff", "TouchOn", "TouchOff");

    static RawImage[] ControlImages(Transform parent) => new[] { "Wheel", "Gyro", "Touch" }.Select(n => Raw(n, parent, n)).ToArray();

    /// <summary>
    /// Names the object after the component type, so Panel&lt;ShopPanel&gt; makes "ShopPanel", the
    /// name tap uses and screen shows. Panels are inactive by default, so they start closed.
    /// </summary>
    static T Panel<T>(Transform parent, bool active = false) where T : Component => Add<T>(typeof(T).Name, parent, active);

    /// <summary>The menu: home, settings, shop, trucks, modes, level select and their alerts.</summary>
    static void Menu()
    {
        // A root object holds the ad component with its unit ids and links, with an analytics
        // component alongside it.
        GameObject ads = Go("Ads", null);
        GoogleMobileAdsDemoScript gma = ads.AddComponent<GoogleMobileAdsDemoScript>();
        gma.bannerId = "banner";
        gma.interstitialId = "interstitial";
        gma.rewardedId = "rewarded";
        gma.moreGamesURL = "https://play.google.com/store/apps/developer?id=Example+Games";
        gma.rateUsURL = "https://play.google.com/store/apps/details?id=com.example.truck";
        gma.applinkURL = "https://play.google.com/store/apps/details?id=com.example.poster";
        gma.marketingAppName = "Poster_Game";
        gma.googleAnalytics = ads.AddComponent<GoogleAnalyticsV4>();

        BGSound bg = Add<BGSound>("BGSound", null);
        // Three audio sources under BGSound, each given a clip named after its source.
        bg.BG_Sound = Audio("BG_Sound", bg.transform);
        bg.BT_Sound = Audio("BT_Sound", bg.transform);
        bg.BG_Music = Audio("BG_Music", bg.transform);

        // The MainCamera tag lets Camera.main find this camera, which touch <object> relies on.
        // Its RotateCamera starts disabled.
        GameObject cam = Go("Main Camera", null, tag: "MainCamera");
        cam.AddComponent<Camera>();
        cam.AddComponent<RotateCamera>().enabled = false;
        // The more-games signs stand around the camera, so the orbiting camera always faces one.
        for (int i = 0; i < 6; i++)
        {
            // Sign i stands at 60·i degrees on a circle of radius 20, so i = 1 gives x = 20·sin
            // 60° ≈ 17.32 and z = 20·cos 60° = 10. The 8×5×8 boxes make the signs, named "1" to
            // "6", touchable.
            float a = i * 60 * Mathf.Deg2Rad;
            Box(Place(Go((i + 1).ToString(), null), 20 * (float)Math.Sin(a), 0, 20 * (float)Math.Cos(a)), 8, 5, 8);
        }

        // The UIManager object also serves as the canvas that every menu panel hangs under.
        UIManager ui = Add<UIManager>("UIManager", null);
        Transform canvas = ui.transform;
        ui.uiAnimationClip = ui.gameObject.AddComponent<Animation>();
        // One array of four truck models is shared by the splash and truck-select panels, so both
        // refer to the same objects.
        GameObject[] trucks = Enumerable.Range(1, 4).Select(i => Go("TruckModel" + i, canvas)).ToArray();

        // This is the only menu panel built active, so the menu opens on it.
        SplashPanel splash = Panel<SplashPanel>(canvas, true);
        splash.moneyText = Text("Money", splash.transform);
        splash.TruckModel = trucks;
        splash.restoreImage = Raw("Restore", splash.transform, "Restore");
        splash.posterImage = Raw("Poster", splash.transform, "Poster");
        splash.bg = splash.posterImage.gameObject.AddComponent<Animation>();

        SettingPanel settings = Panel<SettingPanel>(canvas);
        settings.controlRawImage = ControlImages(settings.transform);
        settings.controlTexture = ControlTextures();
        settings.soundOn = Raw("SoundOn", settings.transform, "SoundOn");
        settings.soundOff = Raw("SoundOff", settings.transform, "SoundOff");
        // UIManager shows the icon of the action a tap takes, so its on icon is the settings' off one.
        ui.soundOn = settings.soundOff;
        ui.soundOff = settings.soundOn;

        ShopPanel shop = Panel<ShopPanel>(canvas);
        // The price texts follow the 1000, 2500, 4000 order of the purchase buttons below.
        shop.priceText = new[] { "Price1000", "Price2500", "Price4000" }.Select(n => Text(n, shop.transform)).ToArray();
        Purchase("Buy1000", shop.transform, "com.christmashillclimbtruck.1000coin", ui.Purchase1000Complete);
        Purchase("Buy2500", shop.transform, "com.christmashillclimbtruck.2500coin", ui.Purchase2500Complete);
        Purchase("Buy4000", shop.transform, "com.christmashillclimbtruck.4000coin", ui.Purchase4000Complete);

        SelectTruckPanel select = Panel<SelectTruckPanel>(canvas);
        select.TruckModel = trucks;
        select.moneyText = Text("Money", select.transform);
        select.lockImage = Raw("Lock", select.transform, "Lock");
        select.buyImage = Raw("Buy", select.transform, "Buy");
        // One price per truck model, indexed alike; the first truck costs 0.
        select.truckPrice = new[] { 0, 1000, 2000, 3000 };
        select.truckPriceText = Text("Price", select.transform);
        // Only the buttons' objects are stored in these fields, not the buttons themselves.
        select.removeAdButton = Purchase("RemoveAds", select.transform, "com.christmashillclimbtruck.removeads", ui.RemoveAdComplete).gameObject;
        select.unlockAllTruck = Purchase("UnlockAllTrucks", select.transform, "com.christmashillclimbtruck.unlockalltrucks", select.UnlockAll).gameObject;

        ModeSelect1 mode = Panel<ModeSelect1>(canvas);
        mode.lockRawImage = Raw("FreeModeLock", mode.transform, "Lock");

        // The level-select object carries both SelectLevel_Panel and LevelPanel, so tap on
        // "SelectLevel_Panel" can reach methods of either, in component order.
        SelectLevel_Panel level = Panel<SelectLevel_Panel>(canvas);
        LevelPanel grid = level.gameObject.AddComponent<LevelPanel>();
        grid.moneyText = Text("Money", level.transform);
        // Thirty locks share the "Lock" texture, so while they show the same, screen prints them
        // on one line.
        grid.LockImage = Enumerable.Range(1, 30).Select(i => Raw("Lock" + i, level.transform, "Lock")).ToArray();
        ScrollRect scroll = Add<ScrollRect>("Carousel", level.transform);
        // Built with a RectTransform because Scroll moves the RectTransform of the SnapScrolling
        // object, and that object is this content.
        var content = new GameObject("Content", typeof(RectTransform));
        content.transform.parent = scroll.transform;
        SnapScrolling snap = content.AddComponent<SnapScrolling>();
        snap.totalButtons = 30;
        snap.snapSpeed = 10;
        snap.scaleSpeed = 10;
        snap.scrollRect = scroll;
        // Index i − 1 holds the art of level i, in a normal and a locked version.
        snap.bgTexture = Enumerable.Range(1, 30).Select(i => Tex("Level" + i)).ToArray();
        snap.bgTextureBlack = Enumerable.Range(1, 30).Select(i => Tex("LevelLocked" + i)).ToArray();
        snap.buttonPrefab = LevelButton();

        // Fills UIManager's panel fields. The alerts not set up above are bare inactive panels.
        ui.splashPanel = splash;
        ui.settingPanel = settings;
        ui.shopPanel = shop;
        ui.selectTruck = select;
        ui.selectLevel = level;
        ui.selectMode = mode;
        ui.unlockTruck = Panel<UnlockTruckAlert>(canvas);
        ui.freeModeAlert = Panel<FreeModeAlert>(canvas);
        ui.FreeCoinPanel = Panel<FreeCoinPanel>(canvas);
        // Each action is paired by index with the name at the same position, so the second name
        // gets the second action.
        ui.FreeCoinPanel.socialButton = new UnityAction[] { ui.FreeCoinPanel.FacebookLike, ui.FreeCoinPanel.InstagramFollow, ui.FreeCoinPanel.YoutubeSubscribe }
            .Select((call, i) => Social(new[] { "Facebook", "Instagram", "YouTube" }[i], ui.FreeCoinPanel.transform, call)).ToArray();
        ui.noMoneyPanel = Panel<NoMoneyPanel>(canvas);
        ui.noInternetPanel = Panel<NoInternetPanel>(canvas);
        ui.tryAgainPanel = Panel<TryAgainPanel>(canvas);
        ui.rateUsPanel = Panel<RateUsPanel>(canvas);
        ui.exitPanel = Panel<ExitPanel>(canvas);
    }

    /// <summary>
    /// A button that runs call when clicked, with a child Text named Reward reading "+300".
    /// </summary>
    static Button Social(string name, Transform parent, UnityAction call)
    {
        Button b = Button(name, parent, call);
        Text("Reward", b.transform, "+300");
        return b;
    }

    /// <summary>The carousel's level button: its number, art, lock and three stars.</summary>
    static GameObject LevelButton()
    {
        // A 350 by 350 RectTransform.
        var b = new GameObject("LevelButton", typeof(RectTransform));
        ((RectTransform)b.transform).sizeDelta = new Vector2(350, 350);
        b.AddComponent<Button>();
        LevelScript level = b.AddComponent<LevelScript>();
        level.BG = Raw("BG", b.transform, "Level");
        level.lockImage = Raw("Lock", b.transform, "Lock");
        level.levelNo = Text("Number", b.transform);
        // All three stars start with the off texture. starTexture lists off then on, while
        // star_Tex in Play lists on then off.
        level.stars = Enumerable.Range(1, 3).Select(i => Raw("Star" + i, b.transform, "StarOff")).ToArray();
        level.starTexture = Texs("StarOff", "StarOn");
        // Engine.Prefab's result is returned, so the carousel holds whatever that call gives back.
        return Engine.Prefab(b);
    }

    /// <summary>The gameplay scene: the level comes from Resources as GameManager asks.</summary>
    static void Play()
    {
        // Children starts as an empty list, not null.
        GameManager gm = Add<GameManager>("GameManager", null);
        gm.Children = new System.Collections.Generic.List<GameObject>();
        // Four truck prefabs and five AI car prefabs, built by Truck and Car.
        gm.SelectedTruck = Enumerable.Range(1, 4).Select(Truck).ToArray();
        gm.AllAICar = Enumerable.Range(1, 5).Select(Car).ToArray();
        // Thirty time limits of 100 + 10·n: entry 0 is 110 and entry 29 is 400.
        gm.levelWiseTime = Enumerable.Range(1, 30).Select(n => 100 + 10 * n).ToArray();
        // Level index i starts its truck at z = 200·i, matching Level's z = 200·(n − 1), and its
        // trolley 60 further on; index 2 puts them at 400 and 460. All rotations are left as zero
        // vectors.
        gm.Truck_Position = Enumerable.Range(0, Levels).Select(i => new Vector3(0, 0, 200 * i)).ToArray();
        gm.Truck_Rotation = new Vector3[Levels];
        gm.Trolly_Position = Enumerable.Range(0, Levels).Select(i => new Vector3(0, 0, 200 * i + 60)).ToArray();
        gm.Trolly_Rotation = new Vector3[Levels];

        UIManagerPlayArea ui = Add<UIManagerPlayArea>("UIManagerPlayArea", null);
        Transform canvas = ui.transform;
        ui.playAreaAlertAnimation = ui.gameObject.AddComponent<Animation>();

        // The gameplay panel is the only one built active in this scene.
        GamePanel game = Panel<GamePanel>(canvas, true);
        gm.levelButton = Go("LevelButton", game.transform);
        game.levelNo = Text("LevelNo", gm.levelButton.transform);
        gm.timerText = Text("Timer", game.transform);
        gm.distanceText = Text("Distance", game.transform);
        gm.pointObject = Go("Points", game.transform);
        gm.expPointText = Text("PointText", gm.pointObject.transform);
        game.txtScore = Text("Score", game.transform);
        game.txtTotalChips = Text("Chips", game.transform);
        game.lifeFillImage = Add<Image>("Life", game.transform);
        game.movingObj = Go("MovingObject", game.transform).transform;
        // The pedal is a raw image named "Pedal" carrying RCC_UIController, which is the object
        // press and release look for.
        GameObject pedal = Raw("Pedal", game.transform, "Pedal").gameObject;
        pedal.AddComponent<RCC_UIController>();
        pedal.AddComponent<ScaleRawimage>();
        ui.gamePlayPanel = game;

        ui.gameOverPanel = Panel<GameOverPanel>(canvas);
        ui.goodsLoadPanel = Panel<LoadPanel>(canvas);
        // The fill starts at 0, so screen first shows it as fill 0.00.
        ui.goodsLoadPanel.loadBar = Add<Image>("LoadBar", ui.goodsLoadPanel.transform);
        ui.goodsLoadPanel.loadBar.fillAmount = 0;
        ui.gameCrashPanel = Panel<GameCrashPanel>(canvas);
        ui.timeOverPanel = Panel<TimeOverPanel>(canvas);

        // Gets the same control and sound images as the settings panel in Menu.
        PausePanel pause = Panel<PausePanel>(canvas);
        pause.controlRawImage = ControlImages(pause.transform);
        pause.controlTexture = ControlTextures();
        pause.soundOnTexture = Raw("SoundOn", pause.transform, "SoundOn");
        pause.soundOffTexture = Raw("SoundOff", pause.transform, "SoundOff");
        ui.pausePanel = pause;

        LevelCompletePanel complete = Panel<LevelCompletePanel>(canvas);
        complete.timeText = Text("Time", complete.transform);
        complete.bestTimeText = Text("BestTime", complete.transform);
        complete.moneyText = Text("Reward", complete.transform);
        complete.collisionText = Text("Collisions", complete.transform);
        complete.earnedMoneyText = Text("Earned", complete.transform);
        complete.distanceTravelledText = Text("Distance", complete.transform);
        complete.totalDistanceTravveledText = Text("TotalDistance", complete.transform);
        complete.starImage = Enumerable.Range(1, 3).Select(i => Raw("Star" + i, complete.transform, "StarOff")).ToArray();
        // Lists on then off, the reverse of LevelButton's starTexture.
        complete.star_Tex = Texs("StarOn", "StarOff");
        ui.levelCompletePanel = complete;

        LevelCompletePanelFree free = Panel<LevelCompletePanelFree>(canvas);
        free.pointText = Text("Points", free.transform);
        free.pointTotalText = Text("TotalPoints", free.transform);
        free.earnedMoneyText = Text("Earned", free.transform);
        free.distanceTravelledText = Text("Distance", free.transform);
        free.totalDistanceTravveledText = Text("TotalDistance", free.transform);
        ui.levelCompletePanelFree = free;

        ui.messagePanel = Panel<MissionPanel>(canvas);
        ui.messagePanel.message = Text("Message", ui.messagePanel.transform);
        // These three alerts are built again here because each scene makes its own objects.
        ui.noInternetPanel = Panel<NoInternetPanel>(canvas);
        ui.tryAgainPanel = Panel<TryAgainPanel>(canvas);
        ui.rateUsPanel = Panel<RateUsPanel>(canvas);

        // The camera rig gets a child Main Camera tagged so Camera.main finds it in this scene
        // too, and the scene manager is pointed at the rig.
        RCC_Camera rcc = Add<RCC_Camera>("RCCCamera", null);
        rcc.gameObject.AddComponent<RCC_CameraConfig>();
        Go("Main Camera", rcc.transform, tag: "MainCamera").AddComponent<Camera>();
        Add<RCC_SceneManager>("RCC_SceneManager", null).activePlayerCamera = rcc;

        Go("Arrow", Add<ArrowIndication>("ArrowIndication", null).transform);
        // A 10-unit trigger cube tagged for the camera turn. Its ten positions are z = 200·i + 30
        // for i = 15 to 24, that is 30 past the start of levels 16 to 25, from 3030 to 4830. All
        // rotations are zero.
        GameObject spot = Go("CameraSpot", null, tag: "NinetyDegreeCam");
        Box(spot, 10, 10, 10, true);
        CameraRotate rotate = spot.AddComponent<CameraRotate>();
        rotate.possition = Enumerable.Range(15, 10).Select(i => new Vector3(0, 0, 200 * i + 30)).ToArray();
        rotate.rotation = new Vector3[10];
        // A long box tagged FinishRoad, 20 wide and 10000 deep, centred on the origin.
        Box(Go("Road", null, tag: "FinishRoad"), 20, 1, 10000);
        Add<SoundManager>("SoundManager", null).levelUp = new AudioClip { name = "LevelUp" };
        Add<Fps>("Fps", null);
        // Two containers at x = 10 and x = 20, each holding four waypoints at z = 100 to 400 in
        // steps of 100.
        for (int c = 1; c <= 2; c++)
        {
            Transform container = Place(Go("Waypoints Container" + c, null), 10 * c, 0, 0).transform;
            for (int w = 1; w <= 4; w++)
                Place(Go("Waypoint" + w, container), 10 * c, 0, 100 * w);
        }
    }

    /// <summary>A truck prefab with its trailer, whose hitch the truck reaches in trailer levels.</summary>
    static GameObject Truck(int n)
    {
        // Tagged Player.
        GameObject truck = Go("Truck" + n, null, tag: "Player");
        Go("Body" + n, truck.transform);
        truck.AddComponent<RCC_CarControllerV3>();
        // The body is kept so the trailer's joint can connect to it.
        Rigidbody body = truck.AddComponent<Rigidbody>();
        Box(truck, 3, 3, 8);
        truck.AddComponent<TruckConnected>();
        truck.AddComponent<TruckCollision>();
        // The trailer is a child of the truck. Place sets the world position, which equals the
        // offset here because the truck is never moved from the origin.
        GameObject trailer = Place(Go("Truck_Trailer", truck.transform), 0, -0.43f, -9);
        trailer.AddComponent<Rigidbody>();
        trailer.AddComponent<ConfigurableJoint>().connectedBody = body;
        trailer.AddComponent<RCC_TruckTrailer>();
        // The hitch is a small trigger tagged TrollyConnect, placed at z = −4.
        Box(Place(Go("Hitch", trailer.transform, tag: "TrollyConnect"), 0, 0, -4), 1, 1, 1, true);
        return Engine.Prefab(truck);
    }

    /// <summary>An AI car prefab: waypoint driver with a center of mass, four wheels and a trigger ahead.</summary>
    static GameObject Car(int n)
    {
        // Car n stands at x = 10, z = 30·n, from 30 for car 1 to 150 for car 5. Its box is a
        // trigger.
        GameObject car = Place(Go("City_CarAI" + n, null, tag: "AICar"), 10, 0, 30 * n);
        AICarDriving ai = car.AddComponent<AICarDriving>();
        car.AddComponent<Rigidbody>();
        Box(car, 2, 2, 8, true);
        ai.COM = Go("COM", car.transform).transform;
        // Four WheelColliders sit on child objects, beside the COM child used as the centre of
        // mass.
        ai.WC = Enumerable.Range(1, 4).Select(i => Add<WheelCollider>("Wheel" + i, car.transform)).ToArray();
        ai.distance = 5;
        ai.TopSpeed = 40;
        ai.TurnSpeed = 15;
        ai.IsRunnable = true;
        // Only car 1 loops its route.
        ai.CurrentLoop = n == 1 ? AICarDriving.Loop.Yes : AICarDriving.Loop.No;
        return Engine.Prefab(car);
    }

    /// <summary>The five prefabs of level n that GameManager loads from Resources in each mode.</summary>
    static void Level(string mode, int n)
    {
        // Level n starts at z = 200·(n − 1). Level 3 starts at 400, with blocks at 450 and 500 (x
        // = 5), checkpoints at 440, 480 and 520, the collect trigger at 500 and the finish at 580.
        float z = 200 * (n - 1);
        GameObject obstacles = Go("Obstacle" + n, null);
        for (int i = 1; i <= 2; i++)
            Box(Place(Go("Block" + i, obstacles.transform, tag: "Obstacle"), 5, 0, z + 50 * i), 2, 2, 2);

        GameObject checkpoints = Go("CheckPointLevel" + n, null);
        // The mode is part of the loop condition, so FreeMode levels get no checkpoints and only a
        // Finish.
        for (int i = 1; mode == "LevelMode" && i <= 3; i++)
            Box(Place(Go("CheckPoint" + i, checkpoints.transform, tag: "CheckPoint"), 0, 0, z + 40 * i), 10, 10, 2, true);
        Box(Place(Go("Finish", checkpoints.transform, tag: "Finish_Point"), 0, 0, z + 180), 10, 10, 2, true);

        GameObject goods = Go("LevelLoad" + n, null);
        // Two wood pieces with WoodCollision, left at their default position.
        for (int i = 1; i <= 2; i++)
            Box(Go("Wood" + i, goods.transform), 1, 1, 3).gameObject.AddComponent<WoodCollision>();

        GameObject item = Go("LevelLoadItem" + n, null);
        Go("Goods", item.transform);

        GameObject collect = Place(Go("CollectTrigger", null, tag: "CollectTrigger"), 0, 0, z + 100);
        Box(collect, 10, 10, 10, true);
        collect.AddComponent<CollectTrigger>();

        // Each prefab is registered as mode/name. The collect trigger's name lacks the level
        // number, so it is appended, as in "FreeMode/CollectTrigger3", while the other names
        // already carry it, as in "LevelMode/Obstacle3".
        foreach (GameObject g in new[] { obstacles, checkpoints, goods, item, collect })
            Engine.RegisterResource(mode + "/" + g.name + (g == collect ? n.ToString() : ""), Engine.Prefab(g));
    }
}
