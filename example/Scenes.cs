// The engine's part for the two scenes: scenes are not written, so these builders make the objects that
// the scripts use, wired as the scenes would be, and register them under their build indexes.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Every frame the driver runs lasts this long, so ten frames make one second at timeScale 1.
    /// </summary>
    public const float FrameLength = 0.1f;
    /// <summary>
    /// Index-aligned with WeaponPrices: weapon i costs WeaponPrices[i], and the first costs
    /// nothing.
    /// </summary>
    public static readonly string[] WeaponNames = { "M1911", "Shotgun", "MP5", "AK47", "M4", "Sniper", "Frag Grenade" };
    static readonly int[] WeaponPrices = { 0, 150, 250, 400, 500, 800, 300 };
    public const int LevelCount = 21;

    public static void Register()
    {
        // Register must come before Load, since SceneManager.Step builds a scene by looking up its
        // index here. Registering again only replaces the same entries.
        SceneManager.Register(0, BuildMenu);
        SceneManager.Register(1, BuildLevel);
    }

    // Loads a scene as the engine does at start, then runs the frame that wakes and starts its scripts.
    public static void Load(int buildIndex)
    {
        // Step, run at the end of each frame, raises progress from 0 to 0.3, 0.6 and 0.9 over
        // three frames. The fourth frame clears the old scene and runs the builder, so this loop
        // takes four frames.
        AsyncOperation loading = SceneManager.LoadSceneAsync(buildIndex);
        while (!loading.isDone)
        {
            Engine.RunFrame(FrameLength);
        }
        // The builder ran at the end of the last frame, after the Updates, so the new scripts are
        // not started yet. This frame gives them Awake, Start and their first Update, which
        // already takes 0.1 s off a level timer.
        Engine.RunFrame(FrameLength);
    }

    // The first script of that type on the scene's active objects, or null.
    public static T Find<T>() where T : Component
    {
        return Object.FindObjectsOfType<T>().FirstOrDefault();
    }

    public static void BuildMenu()
    {
        MainMenue menu = new GameObject("MainMenue").AddComponent<MainMenue>();
        menu.MainPanel = new GameObject("MainPanel");
        menu.LevelManagerPanel = Hidden("LevelManagerPanel");
        menu.SettingPanel = Hidden("SettingPanel");
        menu.StorePanel = Hidden("StorePanel");
        menu.InAppPanel = Hidden("InAppPanel");
        menu.LoadingPanel = Hidden("LoadingPanel");
        menu.VaultPanel = Hidden("VaultPanel");
        menu.UnEquipedPanel = Hidden("UnEquipedPanel");
        menu.QuitPanel = Hidden("QuitPanel");
        menu.DonotEnoughCoinsPanel = Hidden("DonotEnoughCoinsPanel");
        menu.NetworkError = Hidden("NetworkErrorPopup");
        menu.GamePromotionPanel = Hidden("GamePromotionPanel");
        menu.Sliderbar = Add<Slider>("Sliderbar");
        menu.LoadingText = Add<Text>("LoadingText");
        menu.CheckVaulles = Add<Text>("CheckVaulles");
        menu.CoinsText = new[] { Add<Text>("MainCoins"), Add<Text>("StoreCoins"), Add<Text>("InAppCoins") };
        menu.BulletsSlider = Add<Slider>("BulletsSlider");
        menu.AmmoSlider = Add<Slider>("AmmoSlider");
        menu.SpeedSlider = Add<Slider>("SpeedSlider");
        menu.ExtraSlider = Add<Slider>("ExtraSlider");
        menu.MusicSlider = Add<Slider>("MusicSlider");
        menu.SoundSlider = Add<Slider>("SoundSlider");
        menu.SensitivitySlider = Add<Slider>("SensitivitySlider");
        menu.AutomaticFiringToggle = Add<Toggle>("AutomaticFiringToggle");
        menu.BuyButton = new GameObject("BuyButton");
        menu.PlayButton = new GameObject("PlayButton");
        menu.SoundMusicAudioClip = new[] { new AudioClip(), new AudioClip() };
        menu.SoundMusicAudioSource = new[] { Add<AudioSource>("Music"), Add<AudioSource>("Sound") };
        BuildWeapons(menu);
        menu.LevelLocks = new GameObject[LevelCount];
        for (int i = 0; i < LevelCount; i++)
        {
            menu.LevelLocks[i] = new GameObject("Level " + i + " Lock");
        }
        // Set right after AddComponent and before the wake frame, so Awake sees the id it passes
        // to Advertisement.Initialize.
        Add<AdsManager>("AdsManager").GameId = "example";
        Add<GamePromtionScript>("GamePromtion").GamePromotionsLinks = new[] { "https://example.com/games/1", "https://example.com/games/2" };
    }

    static void BuildWeapons(MainMenue menu)
    {
        // All arrays take this length, so one index addresses a weapon's model, lock, buttons,
        // info values and price. Only model 0 starts active.
        int count = WeaponNames.Length;
        menu.WeaponsArray = new GameObject[count];
        menu.Lock = new GameObject[count];
        menu.UnEquipeButtons = new GameObject[count];
        menu.EquipeButtons = new GameObject[count];
        menu.WeaponInfoValues = new Vector3[count];
        menu.WeaponPrices = WeaponPrices;
        for (int i = 0; i < count; i++)
        {
            menu.WeaponsArray[i] = new GameObject(WeaponNames[i]);
            menu.WeaponsArray[i].AddComponent<WeaponsRotation>();
            menu.WeaponsArray[i].SetActive(i == 0);
            menu.Lock[i] = new GameObject(WeaponNames[i] + " Lock");
            menu.UnEquipeButtons[i] = new GameObject(WeaponNames[i] + " UnEquipe");
            menu.EquipeButtons[i] = new GameObject(WeaponNames[i] + " Equipe");
            menu.EquipeButtons[i].AddComponent<Image>();
            // Button.image looks up the Image on the same object, so the Image is added alongside
            // it.
            menu.EquipeButtons[i].AddComponent<Button>();
            // Info values step by 0.1 per weapon: weapon 0 gets (0.2, 0.8, 0.5) and weapon 3 gets
            // (0.5, 0.5, 0.5).
            menu.WeaponInfoValues[i] = new Vector3(0.2f + 0.1f * i, 0.8f - 0.1f * i, 0.5f);
        }
        // This is the same array object as WeaponsArray, not a copy.
        menu.AllWeapons = menu.WeaponsArray;
    }

    public static void BuildLevel()
    {
        // Player is created before GameManager, and TimeScript is added after ExtraWork on the
        // GameManager object, so each frame updates them in that order.
        FPSPlayer player = Add<FPSPlayer>("Player");
        player.SettingPanel = Hidden("SettingPanel");
        ExtraWork work = Add<ExtraWork>("GameManager");
        work.TimeInstance = work.gameObject.AddComponent<TimeScript>();
        work.FPSPlayerInstance = player;
        work.PlayerPosition = new GameObject[LevelCount];
        work.AllLevels = new GameObject[LevelCount];
        work.LevelsTime = new float[LevelCount];
        work.ZombiesPerLevel = new int[LevelCount];
        // Level i gets a hidden start point at (i, 0, -5) facing 10i degrees, a hidden root, 60 +
        // 10i seconds and 5 + i zombies. Level 3, for example, gets (3, 0, -5), 30 degrees, 90 s
        // and 8 zombies.
        for (int i = 0; i < LevelCount; i++)
        {
            work.PlayerPosition[i] = Hidden("Start " + i);
            work.PlayerPosition[i].transform.position = new Vector3(i, 0f, -5f);
            work.PlayerPosition[i].transform.eulerAngles = new Vector3(0f, 10f * i, 0f);
            work.AllLevels[i] = Hidden("Level " + i);
            // The enemies object is itself active, but under a hidden root it stays out of
            // FindObjectsOfType and tag searches until its root is shown or its parent link
            // changes.
            new GameObject("Level " + i + " Enemies").transform.parent = work.AllLevels[i].transform;
            work.LevelsTime[i] = 60f + 10f * i;
            work.ZombiesPerLevel[i] = 5 + i;
        }
        work.JoystickWalkRegion = new GameObject("JoystickWalkRegion");
        work.LookTrackPadSmall = new GameObject("LookTrackPadSmall");
        work.LookTrackPadLarg = Hidden("LookTrackPadLarg");
        work.RunButton = new GameObject("RunButton");
        work.MissionPanel = Hidden("MissionPanel");
        work.Target = BuildCar().gameObject;
        GameObject zombie = new GameObject("Zombie");
        zombie.tag = "Flesh";
        zombie.transform.position = new Vector3(25f, 0f, 2f);
        // Under level 10's root, the zombie is found by tag only while that level is shown. It
        // stays at (25, 0, 2), which is 2 units off the car's path at x = 25.
        zombie.transform.parent = work.AllLevels[10].transform;
    }

    static CarMovement BuildCar()
    {
        CarMovement car = Add<CarMovement>("Car");
        // Waypoints lie on the x axis at x = 0, 10, 20 and 30.
        car.Waypoints = new GameObject[4];
        for (int i = 0; i < car.Waypoints.Length; i++)
        {
            car.Waypoints[i] = new GameObject("Waypoint " + i);
            car.Waypoints[i].transform.position = new Vector3(10f * i, 0f, 0f);
        }
        return car;
    }

    static GameObject Hidden(string name)
    {
        GameObject hidden = new GameObject(name);
        hidden.SetActive(false);
        return hidden;
    }

    static T Add<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }
}
