// The engine's part: builds the three scenes of the game in code, with every object and inspector
// field the scripts use, named as they look them up. Art and sound are named placeholders.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Engine.Load calls one builder per scene after removing the last scene's unkept root objects, and
/// holds back Awake and Start of the scripts it collects meanwhile until the builder returns, so
/// the fields set here are in place when those scripts first run.
/// </summary>
public static class Scenes
{
    /// <summary>Level N's spawn point and heading, as PlayArea.Levels places the bus.</summary>
    public static readonly float[,] Spawns =
    {
        { -17.111f, -3.025f, 1.751f, 120 }, { -7.43f, -3.025f, -16.75f, 120 }, { 2.034f, -2.512f, -20.334f, 91 },
        { -14.38f, -3.799f, 29.55f, -12f }, { 1.608f, -3.799f, 57.083f, 210 }, { 20.918f, -3.34f, 53.377f, 145.410f },
        { 17.367f, -3.299f, 55.302f, -76.3f }, { -1.43f, -3.004f, 16.26f, -252.6f }, { 19.227f, -2.412f, -4.823f, 52.84f },
        { 0.19f, -3.212f, 5.78f, 52.84f }, { 17.503f, -2.485f, -6.489f, -140.87f }, { 16.435f, -2.485f, -5.037f, -373.8f },
        { -8.05f, -2.934f, -6.03f, -282.6f }, { 1.232f, -3.8f, 42.183f, -192.1f }, { 18.243f, -3.8f, 29.437f, -128.2f },
        { 16.452f, -2.473f, -4.797f, -22.62f }, { 16.5f, -3.302f, 55.39f, -91.32f }, { 20.03f, -2.452f, -4.81f, 50 },
        { -12.982f, -3f, -1.698f, -36.11f }, { 1.753f, -3.835f, 57.47f, 206.9f },
    };

    /// <summary>How far ahead of its spawn each park place lies; a Building lies behind level 1's, Water further ahead.</summary>
    public const float ParkAhead = 6f, BuildingBehind = 3f, WaterAhead = 12f;

    /// <summary>
    /// These are the names Engine.Start and scene loads look up; registering a name again keeps the
    /// later builder.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("ChooseBus", ChooseBus);
        Engine.AddScene("Loading", Loading);
        Engine.AddScene("PlayArea", PlayArea);
    }

    /// <summary>
    /// With rect set the object gets a RectTransform for UI layout; SetParent with false keeps its
    /// local values, so a fresh object sits at its parent's origin.
    /// </summary>
    static GameObject Make(string name, Transform parent, bool rect = false)
    {
        GameObject go = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    static T Add<T>(string name, Transform parent) where T : Component
    {
        return Make(name, parent, true).AddComponent<T>();
    }

    static Canvas NewCanvas(string name) { return Add<Canvas>(name, null); }

    /// <summary>
    /// Children are made in the order of the names, so an index matches its name: in SoundAndAds
    /// s[0] is BackGroundSound and s[5] StarSound.
    /// </summary>
    static T[] Many<T>(Transform parent, params string[] names) where T : Component
    {
        return Array.ConvertAll(names, n => Add<T>(n, parent));
    }

    static Texture[] Art(params string[] names) { return Array.ConvertAll(names, n => new Texture(n)); }

    /// <summary>
    /// Not a rect object; the position is set after parenting and as a world position, so the
    /// parent's place does not move the box.
    /// </summary>
    static void Box(string name, string tag, Transform parent, Vector3 center, Vector3 size)
    {
        GameObject go = Make(name, parent);
        go.tag = tag;
        go.transform.position = center;
        go.AddComponent<BoxCollider>().size = size;
    }

    /// <summary>The music and the ad object, kept through scene changes by their own scripts.</summary>
    static void SoundAndAds()
    {
        BGSound sound = Make("forSound", null).AddComponent<BGSound>();
        // The six sources are children of forSound, so they sit under the same root object as
        // BGSound.
        AudioSource[] s = Many<AudioSource>(sound.transform, "BackGroundSound", "BTSound", "playarea1", "EngineSound", "BusIdle", "StarSound");
        sound.BackGroundSound = s[0];
        sound.BTSound = s[1];
        sound.playarea1 = s[2];
        sound.EngineSound = s[3];
        sound.BusIdle = s[4];
        sound.StarSound = s[5];
        Make("Add", null).AddComponent<GoogleMobileAdsDemoScript>();
    }

    static void ChooseBus()
    {
        SoundAndAds();
        GameObject[] buses = new GameObject[3];
        // Bare objects named Bus_1 to Bus_3; the same array goes to CamCam and SelectCar, so both
        // see the same buses.
        for (int i = 0; i < 3; i++) buses[i] = Make("Bus_" + (i + 1), null);
        GameObject cam = Make("MenuCamera", null);
        cam.transform.position = new Vector3(0, 1, -4);
        cam.AddComponent<Camera>();
        cam.AddComponent<CamCam>().Target = buses;
        SelectCar menu = cam.AddComponent<SelectCar>();
        menu.GOList = buses;
        menu.Splash = NewCanvas("Splash");
        menu.splashanim = Add<Animation>("SplashAnimation", menu.Splash.transform);
        // These buttons carry no listeners; the host presses a button by calling the script method
        // of that name, and these objects only appear in its show output.
        Many<Button>(menu.Splash.transform, "PlayButton", "OptionButton", "RateUsButton", "MoreGamesButton", "ExitButton");
        menu.ChooseBus = NewCanvas("ChooseBus");
        Many<Button>(menu.ChooseBus.transform, "LeftButton", "RightButton", "NextButton", "BackButton");
        menu.Option = NewCanvas("Option");
        menu.optionanim = Add<Animation>("OptionAnimation", menu.Option.transform);
        menu.MusicOnOff = Many<RawImage>(menu.Option.transform, "MusicOn", "MusicOff");
        menu.Controllers = Many<RawImage>(menu.Option.transform, "TiltOn", "ArrowsOn", "WheelOn");
        Many<Button>(menu.Option.transform, "MusicButton", "TiltButton", "ArrowsButton", "WheelButton", "PrivacyPolicyButton", "CloseButton");
        menu.exit = NewCanvas("Exit");
        // The exit canvas starts disabled, so show leaves it out until a script enables it.
        menu.exit.enabled = false;
        Many<Button>(menu.exit.transform, "YesButton", "NoButton");
        // A 1280 by 720 root rect that the scaling scripts get as parentsize.
        RectTransform screen = Make("Screen", null, true).GetComponent<RectTransform>();
        screen.sizeDelta = new Vector2(1280, 720);
        Add<BGScale>("Background", screen).parentsize = screen;
        BTScale panel = Add<BTScale>("ButtonPanel", screen);
        panel.parentsize = screen;
        panel.realwidth = 300;
        panel.realheight = 100;
        Header header = Add<Header>("Header", screen);
        header.parentsize = screen;
        header.realheight = 80;
    }

    static void Loading()
    {
        Canvas canvas = NewCanvas("LoadingCanvas");
        Image bar = Add<Image>("LevelSCR", canvas.transform);
        // The bar starts empty, so show prints "fill 0" until the Loading script changes it.
        bar.fillAmount = 0;
        Make("Loading", null).AddComponent<Loading>().LevelSCR = bar;
    }

    static void PlayArea()
    {
        // A 1000 by 1000 slab whose top lies at -4.5 + 0.5 = -4, below every spawn height in
        // Spawns (-2.412 to -3.835).
        Box("Ground", "Untagged", null, new Vector3(0, -4.5f, 0), new Vector3(1000, 1, 1000));
        GameObject cam = Make("MainCamera", null);
        cam.AddComponent<Camera>();
        PlayArea play = cam.AddComponent<PlayArea>();
        GameOver over = cam.AddComponent<GameOver>();
        // PlayArea, GameOver and CarCamera share this object; CarCamera reads PlayArea with
        // GetComponent on its own object and would find none elsewhere.
        cam.AddComponent<CarCamera>();

        play.UserCar = new GameObject[3];
        play.CameraFront = new Camera[3];
        play.CameraInGlass = new Camera[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject bus = Make("Bus_" + (i + 1), null);
            // Buses wait in a row at x 100, 120 and 140, away from the levels, until PlayArea
            // places the chosen one.
            bus.transform.position = new Vector3(100 + 20 * i, -3, 100);
            bus.AddComponent<Rigidbody>().mass = 1000;
            BoxCollider body = bus.AddComponent<BoxCollider>();
            body.center = new Vector3(0, 0.25f, 0);
            body.size = new Vector3(1, 0.5f, 1);
            CarDriver driver = bus.AddComponent<CarDriver>();
            // The inspector's brake torque: the script's default of 30 would hardly slow a bus of this mass.
            driver.decellarationSpeed = 3000;
            WheelCollider[] wheels = new WheelCollider[4];
            string[] names = { "FL", "FR", "RL", "RR" };
            for (int w = 0; w < 4; w++)
            {
                GameObject wheel = Make(names[w], bus.transform);
                // Indexes 0 and 1 sit at x 0.5, ahead along the bus's right, and even indexes at z
                // 0.3, its left side: FL at (0.5, 0, 0.3), RR at (-0.5, 0, -0.3).
                wheel.transform.localPosition = new Vector3(w < 2 ? 0.5f : -0.5f, 0, w % 2 == 0 ? 0.3f : -0.3f);
                // The bus drives along its right, so each wheel's forward is turned that way.
                wheel.transform.localRotation = Quaternion.Euler(0, 90, 0);
                wheels[w] = wheel.AddComponent<WheelCollider>();
            }
            // Each wheel object supplies both the collider and the transform CarDriver gets for
            // that corner.
            driver.FrontLeftWheel = wheels[0];
            driver.FrontRightWheel = wheels[1];
            driver.RearLeftWheel = wheels[2];
            driver.RearRightWheel = wheels[3];
            driver.FL = wheels[0].transform;
            driver.FR = wheels[1].transform;
            driver.RL = wheels[2].transform;
            driver.RR = wheels[3].transform;
            // Each bus has its own pair of cameras; show lists them by parent, as
            // Bus_1/CameraFront.
            play.CameraFront[i] = Make("CameraFront", bus.transform).AddComponent<Camera>();
            play.CameraInGlass[i] = Make("CameraInGlass", bus.transform).AddComponent<Camera>();
            play.UserCar[i] = bus;
        }

        play.LevelBlocks = Make("LevelBlocks", null).transform;
        play.LevelParkingPlace = Make("LevelParkingPlace", null).transform;
        // One level per Spawns row, whose columns are x, y, z and heading in degrees.
        for (int n = 0; n < 20; n++)
        {
            Vector3 spawn = new Vector3(Spawns[n, 0], Spawns[n, 1], Spawns[n, 2]);
            // The heading turns the bus's forward, +x, about the up axis: 0 gives (1, 0, 0), 90
            // gives (0, 0, -1), and level 1's 120 gives about (-0.5, 0, -0.866).
            Vector3 ahead = Quaternion.Euler(0, Spawns[n, 3], 0) * Vector3.right;
            Transform block = Make("Level" + (n + 1), play.LevelBlocks).transform;
            // The park place is a 3 by 3 pad 0.1 below spawn height and 6 ahead: for level 1 it
            // lands near (-20.111, -3.125, -3.445).
            Box("Level" + (n + 1), "ParkPlace", play.LevelParkingPlace, spawn + ahead * ParkAhead + new Vector3(0, -0.1f, 0), new Vector3(3, 0.1f, 3));
            if (n > 0) continue;
            // Only level 1 gets these; each is raised 0.5 so the 1-high box stands from spawn
            // height upward.
            Box("Building", "Building", block, spawn - ahead * BuildingBehind + new Vector3(0, 0.5f, 0), new Vector3(2, 1, 2));
            Box("Water", "Water", block, spawn + ahead * WaterAhead + new Vector3(0, 0.5f, 0), new Vector3(3, 1, 3));
        }

        play.PlayAreaMenu = NewCanvas("PlayAreaMenu");
        Transform menu = play.PlayAreaMenu.transform;
        play.timer = Add<Text>("Timer", menu);
        play.life = Add<Scrollbar>("Life", menu);
        play.parkingbarshow = Make("ParkingBarShow", menu, true);
        play.parkingbar = Add<Scrollbar>("ParkingBar", play.parkingbarshow.transform);
        play.LeftB = Add<RawImage>("LeftB", menu);
        play.RightB = Add<RawImage>("RightB", menu);
        play.SteeringB = Add<RawImage>("SteeringB", menu);
        // SteeringWheel adds its own EventTrigger in Start, which is what the host's "drag
        // SteeringB" and "touch SteeringB up" reach.
        play.SteeringB.gameObject.AddComponent<SteeringWheel>();
        Many<Button>(menu, "PauseButton", "CameraButton");
        // LeftB and RightB serve both as PlayArea's fields and as two of the pedal elements.
        EventTriggerSetUp pedals = Make("Controls", menu).AddComponent<EventTriggerSetUp>();
        pedals.UI_Element = Add<RawImage>("Accelerator", menu);
        pedals.UI_Element1 = Add<RawImage>("Brake", menu);
        pedals.UI_Element2 = play.LeftB;
        pedals.UI_Element3 = play.RightB;

        play.SelectLevel = NewCanvas("SelectLevel");
        play.Panel1 = Add<Animation>("Panel1", play.SelectLevel.transform);
        play.Panel2 = Add<Animation>("Panel2", play.SelectLevel.transform);
        // Equal offsets on both corners move Panel2 1140 units right without changing its size, so
        // levels 11 to 20 start beside levels 1 to 10.
        play.Panel2.GetComponent<RectTransform>().offsetMin = new Vector2(1140, 0);
        play.Panel2.GetComponent<RectTransform>().offsetMax = new Vector2(1140, 0);
        play.locks = new RawImage[20];
        play.StarsC = new RawImage[20];
        play.HighScore = new Text[20];
        for (int n = 0; n < 20; n++)
        {
            // Levels 1 to 10 go on Panel1, 11 to 20 on Panel2; the lock, stars and score at index
            // n belong to level n + 1.
            Transform button = Add<Button>("Level" + (n + 1) + "Button", (n < 10 ? play.Panel1 : play.Panel2).transform).transform;
            play.locks[n] = Add<RawImage>("Lock" + (n + 1), button);
            play.StarsC[n] = Add<RawImage>("Stars" + (n + 1), button);
            play.HighScore[n] = Add<Text>("HighScore" + (n + 1), button);
        }
        play.starT = Art("Stars0", "Stars1", "Stars2", "Stars3");
        play.Left = Add<Button>("Left", play.SelectLevel.transform);
        play.Right = Add<Button>("Right", play.SelectLevel.transform);
        Add<Button>("BackButton", play.SelectLevel.transform);

        play.LevelFailed = NewCanvas("LevelFailed");
        Add<Animation>("FailedAnimation", play.LevelFailed.transform);
        Many<Button>(play.LevelFailed.transform, "RetryButton", "SelectLevelButton", "HomeButton");
        play.LevelCompleted = NewCanvas("LevelCompleted");
        over.levelcompleted = play.LevelCompleted;
        over.stars = Add<RawImage>("Stars", play.LevelCompleted.transform);
        over.starsT = Art("Star1", "Star2", "Star3");
        over.HighScore = Add<Text>("HighScore", play.LevelCompleted.transform);
        over.YourScore = Add<Text>("YourScore", play.LevelCompleted.transform);
        Many<Button>(play.LevelCompleted.transform, "NextLevelButton", "RetryButton", "SelectLevelButton");
        play.Pause = NewCanvas("Pause");
        Many<Button>(play.Pause.transform, "ResumeButton", "RestartButton", "SelectLevelButton", "HomeButton");
        play.TimesUp = NewCanvas("TimesUp");
        Add<Text>("TimesUpText", play.TimesUp.transform).text = "times up";
    }
}
