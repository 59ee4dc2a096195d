// The host's scenes, built in code from the game's classes with their fields set as the inspector
// would: 0 MainMenu, 1 Level1, 2 ResetToLevel1. The screen is 1920x1080 and the camera at (0,0,-10)
// shows 100 pixels to a world unit, so world (x,y) is at pixel (960+100x, 540+100y).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// These are shared between the MainMenu and Level1 builders, so a colour picked in the shop is
    /// set on the same material that Level1's background renderer uses.
    /// </summary>
    public static Material TargetMaterial;
    public static Material BackgroundMaterial;
    public static Texture2D[] TargetTextures;

    /// <summary>
    /// Registers the prefabs and the scenes, then starts at the main menu.
    /// </summary>
    public static void Boot()
    {
        // Made once in Boot rather than in a scene builder, so every later load of a scene reuses
        // the same instances and keeps their colours.
        TargetMaterial = new Material { name = "TargetMaterial" };
        BackgroundMaterial = new Material { name = "BackgroundMaterial" };
        TargetTextures = new[] { new Texture2D { name = "ClassicTarget" }, new Texture2D { name = "GoldTarget" } };

        GameObject audioPlayer = new GameObject("AudioPlayer");
        audioPlayer.AddComponent<AudioSource>().clip = new AudioClip { name = "BackgroundMusic" };
        audioPlayer.AddComponent<AudioPlayer>();
        // Components are added before registering, since the prefab carries them; Resources.Add
        // takes the object out of the scene, so it neither wakes nor is removed by scene loads.
        Resources.Add("AudioPlayer", audioPlayer);
        GameObject addTracker = new GameObject("AddTracker");
        addTracker.AddComponent<AddTracker>();
        Resources.Add("AddTracker", addTracker);

        Engine.AddScene("MainMenu", MainMenu);
        Engine.AddScene("Level1", Level1);
        // Scene 2 is a single root object carrying both components.
        Engine.AddScene("ResetToLevel1", () => Add<ResetBackToLevel1>("ResetBackToLevel1").gameObject.AddComponent<LoadBackgroundAudio>());
        // Scene indices follow the AddScene order, so all three must be registered before scene 0
        // is loaded.
        Engine.Start();
    }

    static void MainMenu()
    {
        GameObject controller = new GameObject("MainMenuController");
        // Fill with T as CoinCounter gives tCoins a child object named "tCoins" with a Text.
        CoinCounter coins = Fill(controller.AddComponent<CoinCounter>());
        ShopScreen shop = controller.AddComponent<ShopScreen>();
        controller.AddComponent<DataHelper>();
        controller.AddComponent<DebugPlayerPrefs>();
        MainMenuController menu = controller.AddComponent<MainMenuController>();
        Settings settings = Add<Settings>("Settings");
        menu.CoinCounter = coins;
        menu.FreeCoinTimerStartValue = 60f;
        // The menu and the settings hold the same Animator, and because the field is no longer
        // null, Fill(menu) leaves it alone.
        menu.aSettings = settings.aSettings = settings.gameObject.AddComponent<Animator>();
        // Both countdown fields are wired before Fill(menu), which only fills fields that are
        // still null, so they keep this nesting instead of getting flat children of their own.
        menu.CoinCountdowntextObject = Child(controller, "CoinCountdown");
        menu.FreeCoinCountdownTimeText = Child(menu.CoinCountdowntextObject, "FreeCoinCountdown").AddComponent<Text>();
        Fill(menu);
        Fill(settings);
        settings.MuteImg.enabled = false;
        // A root object of its own, so it is not a child of Settings.
        Add<Button>("Reconnect").onClick.AddListener(menu.ReConnectToGooglePlay);

        // Backgrounds look up their price as BackgroundPrice[ColorNumber], so BlueBackground
        // (number 1) costs 100 and GreyBackground costs 0.
        shop.TargetPriceTeir = new[] { 0, 50, 100 };
        shop.BackgroundPrice = new[] { 0, 100 };
        shop.CustomTargetParent = new GameObject("Targets");
        shop.EnabledOverlay = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // Each skin object is named after its texture, so ClassicTarget and GoldTarget sit
            // under Targets.
            Customisation_TargetsTexture skin = Add<Customisation_TargetsTexture>(TargetTextures[i].name, shop.CustomTargetParent.transform);
            skin.ItemNumber = i;
            skin.ItemName = TargetTextures[i].name;
            skin.TargetTexture = TargetTextures[i];
            skin.SharedMaterial = TargetMaterial;
            skin.PriceTeir = i;
            // Only ClassicTarget starts unlocked.
            skin.UnlockedByDefault = i == 0;
            skin.btTargetTextureX = skin.gameObject.AddComponent<Button>();
            shop.EnabledOverlay[i] = Child(skin.gameObject, "TargetOverlay" + i);
            // Fill comes after the manual wiring so the fields set above are kept.
            Fill(skin);
        }
        string[] colours = { "GreyBackground", "BlueBackground" };
        shop.BackgroundParent = new GameObject("Backgrounds");
        shop.BackgroundEnabledOverlay = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            Customisation_Background background = Add<Customisation_Background>(colours[i], shop.BackgroundParent.transform);
            background.ColorNumber = i;
            // ItemName is the PlayerPrefs key for the unlock state, so each colour name must
            // differ.
            background.ItemName = colours[i];
            background.BackgroundColor = i == 0 ? new Color(0.5f, 0.5f, 0.5f) : new Color(0.2f, 0.4f, 0.9f);
            background.SharedMaterial = BackgroundMaterial;
            // Only grey starts unlocked; pressing blue with 80 coins plays "Locked" and changes
            // nothing, while with 150 coins it leaves 50 and saves "BlueBackground" as 1.
            background.UnlockedByDefault = i == 0;
            background.btBackground = background.gameObject.AddComponent<Button>();
            shop.BackgroundEnabledOverlay[i] = Child(background.gameObject, "BackgroundOverlay" + i);
            Fill(background);
        }

        Fill(Add<FastestTime>("FastestTime"));
        Add<Text>("Title").text = "Shoot every target before the time runs out";
        Matchtext shadow = Add<Matchtext>("TitleShadow");
        shadow.gameObject.AddComponent<Text>();
        // Find needs Title, added at 140, to exist and be active at this point.
        shadow.TargetText = GameObject.Find("Title").GetComponent<Text>();
        Add<SimpleSpin>("SpinningTarget").Y = true;
        LoadNextScene next = Add<LoadNextScene>("LoadNextScene");
        next.LoadScene = next.gameObject.AddComponent<Button>();
        Add<LoadBackgroundAudio>("LoadBackgroundAudio");
    }

    static void Level1()
    {
        Camera camera = Add<Camera>("Main Camera");
        // Camera.main picks the camera by this tag, so untagged it would not be found.
        camera.gameObject.tag = "MainCamera";
        // Half-height 5.4 gives 10.8 units over 1080 pixels and 19.2 units over 1920, so a tap at
        // pixel (1160, 540) reaches world (2, 0), which is TargetDefault2.
        camera.orthographicSize = 5.4f;
        camera.transform.position = new Vector3(0, 0, -10);
        FlashingAmbiennt ambient = Add<FlashingAmbiennt>("FlashingAmbient");
        ambient.UsingFlashingAmbient = true;
        ambient.isAnimated = true;
        ambient.DefaultAmbient = new Color(0.3f, 0.3f, 0.3f);
        ambient.Ambient = new Gradient { colorKeys = new[] { new GradientColorKey(new Color(0.2f, 0.2f, 0.4f), 0f), new GradientColorKey(new Color(0.4f, 0.2f, 0.2f), 1f) } };
        Shoot shoot = Fill(camera.gameObject.AddComponent<Shoot>());
        shoot.AmbientController = ambient;
        shoot.GunShotClips = new[] { new AudioClip { name = "Gunshot" } };
        Add<Text>("ScoreDisplay");

        BackgroundScaler background = Add<BackgroundScaler>("Background", camera.transform);
        // A child of the camera at local z 20, so it sits at world z 10, behind the targets at z
        // 0; it is not filled, so it gets no collider here.
        background.transform.localPosition = new Vector3(0, 0, 20);
        background.gameObject.AddComponent<MeshRenderer>().sharedMaterial = BackgroundMaterial;

        // Only the two default targets carry the RequiredTarget tag.
        Target<TargetDefault>("TargetDefault1", -2, 0).gameObject.tag = "RequiredTarget";
        Target<TargetDefault>("TargetDefault2", 2, 0).gameObject.tag = "RequiredTarget";
        Target<TargetDeduct>("TargetDeduct", 0, 2);
        Target<TargetAddTime>("TargetAddTime", 0, -2);
        Target<TargetCoin>("TargetCoin", -4, 2);
        GlassBlocker glass = Target<GlassBlocker>("GlassBlocker", 4, 2);
        // Fill created these later glass stages as active children; hiding them leaves only the
        // first stage showing.
        foreach (GameObject stage in new[] { glass.Glass2, glass.Glass3, glass.Glass4, glass.GlassParticle2, glass.GlassParticle3, glass.GlassParticle4 })
        {
            stage.SetActive(false);
        }

        GameObject endRound = new GameObject("EndRoundScreen");
        // Inactive objects are skipped by the frame loop, so EndRoundScreen does not wake or start
        // until Timer activates the object at zero.
        endRound.SetActive(false);
        Timer timer = Add<Timer>("GameLogic");
        // Set before Fill(timer) so the end-round field is not replaced by a new child.
        timer.gEndRoundScreen = endRound;
        Fill(timer);
        EndRoundScreen screen = endRound.AddComponent<EndRoundScreen>();
        screen.Shoot = screen.mShoot = shoot;
        screen.Timer = timer;
        Fill(screen);

        TestButton test = Add<TestButton>("TestButton");
        test.btTestButton = test.gameObject.AddComponent<Button>();
        GameObject uiTarget = new GameObject("TargetHit");
        // Neither added through Add nor filled, so this object has only these two components.
        uiTarget.AddComponent<TargetHit>().MyButton = uiTarget.AddComponent<Button>();
        Fill(Add<TargetCounter>("TargetCounter"));
        Add<LoadBackgroundAudio>("LoadBackgroundAudio");
    }

    /// <summary>
    /// A target on layer 8 at world (x, y), its collider on its own object, drawn with the shared material.
    /// </summary>
    static T Target<T>(string name, float x, float y) where T : Component, new()
    {
        T target = Add<T>(name);
        target.gameObject.layer = 8;
        target.transform.position = new Vector3(x, y, 0);
        target.gameObject.AddComponent<MeshRenderer>().sharedMaterial = TargetMaterial;
        // Fill puts a Collider on the target's own object; its default one-unit box is hit by taps
        // within 50 pixels of the centre.
        return Fill(target);
    }

    static T Add<T>(string name, Transform parent = null) where T : Component, new()
    {
        GameObject gameObject = new GameObject(name);
        // A null parent makes a root, and scene loads remove roots that are not kept, taking their
        // children with them.
        gameObject.transform.parent = parent;
        return gameObject.AddComponent<T>();
    }

    static GameObject Child(GameObject parent, string name)
    {
        // A bare Transform is the only component, so the child is an empty object.
        return Add<Transform>(name, parent.transform).gameObject;
    }

    /// <summary>
    /// The plain fields that are still empty: a child object named after the field, with the component
    /// it asks for; a Collider on the owner's own object; one clip for a clip list.
    /// </summary>
    static readonly Dictionary<Type, Func<Component, string, object>> Plain = new Dictionary<Type, Func<Component, string, object>>
    {
        [typeof(GameObject)] = (owner, name) => Child(owner.gameObject, name),
        [typeof(Text)] = (owner, name) => Child(owner.gameObject, name).AddComponent<Text>(),
        [typeof(Button)] = (owner, name) => Child(owner.gameObject, name).AddComponent<Button>(),
        [typeof(Image)] = (owner, name) => Child(owner.gameObject, name).AddComponent<Image>(),
        [typeof(Animator)] = (owner, name) => Child(owner.gameObject, name).AddComponent<Animator>(),
        [typeof(AudioSource)] = (owner, name) => Child(owner.gameObject, name).AddComponent<AudioSource>(),
        [typeof(Collider)] = (owner, name) => owner.gameObject.AddComponent<Collider>(),
        [typeof(AudioClip[])] = (owner, name) => new[] { new AudioClip { name = name } },
    };

    static T Fill<T>(T owner) where T : Component
    {
        // GetFields returns only public fields of the static type T, and the type must match a key
        // exactly, so private fields and fields that are already set are skipped.
        foreach (var field in typeof(T).GetFields().Where(f => f.GetValue(owner) == null && Plain.ContainsKey(f.FieldType)))
        {
            // The field name becomes the child's name, e.g. Timer.tTimer gets a child "tTimer"
            // with a Text.
            field.SetValue(owner, Plain[field.FieldType](owner, field.Name));
        }
        return owner;
    }
}
