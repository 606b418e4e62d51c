using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using UnityStandardAssets.Vehicles.Car;

/// <summary>
/// The game's scenes, built in code as their scene files would hold them: the host's data, not game
/// code. "MainMenu" builds the main menu; any other name builds a level of that name.
/// </summary>
public static class Scenes
{
    static readonly string[] ClipNames = { "BG_MUSIC", "PortAreaMusic", "CarIdle", "CarRun", "CarRunOnMetal", "FireLoop",
        "CoinPickup", "Claps", "GameWin", "Click", "coin", Sounds.LoopBooster, Sounds.GetMagnetClip };

    public static void Build(string name)
    {
        // Managers come first: other scripts use them from their own Awake or OnEnable.
        Add<TotalCurrency>("TotalCurrency");
        Add<SoundController>("SoundController").clips = Array.ConvertAll(ClipNames, c => AudioClip.Create(c, 1, 1, 44100, false));
        Add<IntegrationsManager>("IntegrationsManager");
        if (name == "MainMenu")
            MainMenu();
        else
            Level();
    }

    static void Level()
    {
        GameObject canvas = Obj("Canvas");
        Ace_InGameUiController hud = canvas.AddComponent<Ace_InGameUiController>();
        hud.HudMenu = Obj("HudMenu", canvas);
        hud.ResumeMenu = Obj("ResumeMenu", canvas);
        hud.GameEndMenu = Obj("GameEndMenu", canvas, false);
        hud.GameFailMenu = Obj("GameFailMenu", canvas, false);
        hud.CarCheckPointbutton = Obj("CheckPointButton", hud.GameFailMenu);
        hud.TimeLimitText = Obj("TimeLimitText", hud.HudMenu, false);
        hud.ScoreText = Add<Text>("ScoreText", hud.HudMenu);
        hud.distanceText = Add<Text>("DistanceText", hud.HudMenu);
        hud.CoinsText = Add<Text>("CoinsText", hud.HudMenu);
        hud.levelText = Add<Text>("LevelText", hud.HudMenu);
        hud.CurveIncrement = AnimationCurve.Linear(0, 0, 1, 1);
        hud.ShieldTimerObj = Obj("ShieldTimer", hud.HudMenu, false);
        hud.ShieldFill = Add<Image>("ShieldFill", hud.ShieldTimerObj);
        hud.MagnetTimerObj = Obj("MagnetTimer", hud.HudMenu, false);
        hud.MagnetFill = Add<Image>("MagnetFill", hud.MagnetTimerObj);
        hud.TimerObj = Obj("Timer", hud.HudMenu, false);
        hud.TimerFill = Add<Image>("TimerFill", hud.TimerObj);
        hud.Nitrous = Obj("NitrousButton", hud.HudMenu, false);
        hud.NitrousFill = Add<Image>("NitrousFill", hud.HudMenu);

        WatchVideo video = Add<WatchVideo>("WatchVideo", canvas, false);
        hud.watchvedio = video.WatchVideoMenu = video.gameObject;
        video.fillmage = Add<Image>("VideoFill", video.gameObject);
        video.CounterText = Add<Text>("VideoCounter", video.gameObject);
        video.timeCounter = 0.04f;
        video.gameEnd = hud.GameEndMenu;
        video.HUD = hud.HudMenu;

        Tutorials tutorials = Add<Tutorials>("Tutorials", canvas);
        tutorials.tutorial_info = Obj("TutorialInfo", canvas);
        tutorials.CountDownparent = Obj("CountDown", canvas, false);
        tutorials.HudMenu = hud.HudMenu;
        Add<Animator>("FlipText", canvas).gameObject.AddComponent<FlipAnimationController>();
        Add<Animator>("BackFlipText", canvas).gameObject.AddComponent<FlipAnimationController>().BackFlip = true;

        GameObject cam = Obj("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<BlurOptimized>();
        cam.AddComponent<Animator>();
        cam.AddComponent<LoadAnimator>();
        cam.AddComponent<CarFollowCamera>().OffsetDistance = new Vector3(0, 1.96f, -10);

        GameObject car = Obj("Car", null, true, new Vector3(0, 0.5f, 0));
        car.transform.eulerAngles = new Vector3(0, 90, 0);
        car.AddComponent<Rigidbody>().mass = 500;
        CarController controller = car.AddComponent<CarController>();
        for (int i = 0; i < 4; i++)
            controller.m_WheelColliders[i] = Obj("Wheel" + i, car, true, car.transform.position + car.transform.rotation * new Vector3(i % 2 == 0 ? -0.8f : 0.8f, -0.3f, i < 2 ? 1.2f : -1.2f)).AddComponent<WheelCollider>();
        CarUserControl user = car.AddComponent<CarUserControl>();
        user.CoinEffect = Effect("CoinEffect");
        car.AddComponent<CarCheckPoint>();
        car.AddComponent<TricksController>();
        GameObject roof = Obj("Roof", car, true, new Vector3(0, 1.3f, 0));
        roof.AddComponent<Collider>();
        roof.AddComponent<CollisionHandler>().explosionPrefab = Effect("Explosion");

        Obj("SpawnPoint", null, true, new Vector3(0, 0.5f, 0));
        for (int i = 1; i <= 3; i++)
            Add<Collider>("Coin" + i, null, true, new Vector3(10 * i, 1, 0));
        GameObject checkpoint = Add<Collider>("CHECKPOINT1", null, true, new Vector3(50, 0, 0)).gameObject;
        Obj("RespawnPoint1", checkpoint, true, new Vector3(50, 0.5f, 0));
        Add<BarrelController>("Barrel", null, true, new Vector3(60, 0.5f, 0));
        Add<Collider>("Finish", null, true, new Vector3(100, 0, 0));
    }

    static void MainMenu()
    {
        Add<EventSystem>("EventSystem");
        dailyBonus bonus = Add<dailyBonus>("MenuManager");
        bonus.mainMenu = Obj("MainMenu", null, false);
        bonus.dailerewardmenu = Obj("DailyRewardMenu");
        bonus.dayLocks = new GameObject[4];
        for (int i = 0; i < 4; i++)
            bonus.dayLocks[i] = Obj("Day" + (i + 1) + "Lock", bonus.dailerewardmenu);
        GameObject loading = Obj("LoadingMenu", null, false);
        foreach (string level in new[] { "Desert1", "Port1" })
        {
            Add<levelToLoading>(level, bonus.mainMenu).loadingMenu = loading;
            starDisplayer stars = Add<starDisplayer>(level + "Stars", bonus.mainMenu);
            stars.playerPrefs = level;
            stars.stars = new GameObject[3];
            for (int i = 0; i < 3; i++)
                stars.stars[i] = Obj(level + "Star" + (i + 1), stars.gameObject, false);
        }
        Set(Add<SoundButtonController>("SoundOnButton", bonus.mainMenu), "_SoundOn", true);
        Add<SoundButtonController>("SoundOffButton", bonus.mainMenu);
        bonus.mainMenu.AddComponent<setFirstSelectedObject>().objectToSelect = Engine.Find("Desert1");
        bonus.mainMenu.AddComponent<onEnableAd>();
        Add<takeScreenShot>("Debug").gameObject.AddComponent<soundTest>();
    }

    // A particle effect prefab, kept out of the scene until it is instantiated.
    static GameObject Effect(string name)
    {
        GameObject prefab = Engine.Prefab(name);
        prefab.AddComponent<ParticleSystem>();
        return prefab;
    }

    public static GameObject Obj(string name, GameObject parent = null, bool active = true, Vector3 position = default(Vector3))
    {
        GameObject go = new GameObject(name);
        go.transform.position = position;
        if (parent != null)
            go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(string name, GameObject parent = null, bool active = true, Vector3 position = default(Vector3)) where T : Component, new()
    {
        return Obj(name, parent, active, position).AddComponent<T>();
    }

    /// <summary>Sets a private [SerializeField] field, as Unity's scene loader does.</summary>
    public static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }
}
