// The start's scene: every object, child, name, tag and inspector value that the scripts look up,
// built in code as the editor would have saved it. Art and sound are named blanks.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Nothing is created until Load hands Build to Engine.Load. Build makes every object and fills the
/// scripts' fields directly, taking the place of saved inspector values.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Sizes the level templates, their finish times and the level-select buttons alike. Each loop
    /// below makes one entry per index from 0 to 59.
    /// </summary>
    public const int levelCount = 60;

    // Loads the scene and runs its first frame, in which every script starts.
    public static void Load()
    {
        Engine.Load(Build);
        Engine.Frame();
    }

    /// <summary>
    /// The parent is set before the position, so x, y and z are local to the parent, or world
    /// coordinates for a root. The active flag is applied last, and the tag defaults to Untagged.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool active = true, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Each component gets a fresh object of its own, named and parented, never a shared one.
    /// </summary>
    static T Add<T>(string name, Transform parent, bool active = true) where T : Component, new() =>
        Obj(name, parent, active: active).AddComponent<T>();

    static Text Txt(string name, Transform parent, string text = "")
    {
        var t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    /// <summary>
    /// A Button plus an Image on the same new object; the active flag is passed through to Obj.
    /// </summary>
    static Button Btn(string name, Transform parent, bool active = true)
    {
        var b = Add<Button>(name, parent, active);
        b.gameObject.AddComponent<Image>();
        return b;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };
    /// <summary>
    /// Names count from zero, so Clips("alert", 6) gives alert0 to alert5; Sprites names its
    /// entries the same way.
    /// </summary>
    static AudioClip[] Clips(string name, int n) => Enumerable.Range(0, n).Select(i => Clip(name + i)).ToArray();
    static Sprite[] Sprites(string name, int n) => Enumerable.Range(0, n).Select(i => new Sprite { name = name + i }).ToArray();

    // Child 0 the body with the cabin's wheel, child 1 four camera anchors, child 2 the hitch,
    // child 3 the snap point; then the attach point, the trailer follow point and the map icon.
    static GameObject Tractor(string name, float x)
    {
        // Tractors sit at root level along the x axis. The children below are made in the order
        // listed above, so adding one earlier would shift those child indexes.
        var t = Obj(name, null, x);
        t.AddComponent<Rigidbody>().mass = 1300;
        t.AddComponent<Collider>();
        t.AddComponent<VehicleController>();
        t.AddComponent<CarCollider>();
        t.AddComponent<GizmoTractor>();
        // Body is made inline as child 0, and the wheel becomes Body's child, not the tractor's.
        Add<RealSteerWheel>("CabinWheel", Obj("Body", t.transform).transform);
        var anchors = Obj("CameraPositions", t.transform).transform;
        // Anchor offsets are local to the tractor: Default is 4 up and 10 back, and Top is 25 up
        // and 4 back.
        Obj("Default", anchors, 0, 4, -10);
        Obj("Top", anchors, 0, 25, -4);
        Obj("Inside", anchors, 0, 2, 0);
        Obj("Long", anchors, 0, 16, -19);
        Obj("Hitch", t.transform, 0, 0.5f, -2).AddComponent<Rigidbody>();
        Obj("SnapPoint", t.transform, 0, 0, -4);
        // Tagged AttachPoint and given a Collider, 0.5 further back than the hitch. For Tractor1
        // it starts at world (0, 0.5, -2.5), while the trailer's hook starts at (0, 0.5, -7), 4.5
        // away.
        Obj("AttachPoint", t.transform, 0, 0.5f, -2.5f, tag: "AttachPoint").AddComponent<Collider>();
        Obj("FollowPoint", t.transform, 0, 0, -8);
        // Starts inactive, 20 above the tractor. The camera's Gizmos list holds these two icons.
        Obj("MapIcon", t.transform, 0, 20, 0, false);
        return t;
    }

    static void Build()
    {
        // GameManager first: its Start seeds a first launch before the menu's Start reads it.
        var gmObj = Obj("GameManager");
        var gm = gmObj.AddComponent<GameManager>();
        // Each of the three managers gets its own AudioSource on its own object.
        gmObj.AddComponent<AudioSource>();
        gm.googleAnalytics = gmObj.AddComponent<GoogleAnalyticsV4>();
        var mmObj = Obj("MenuManager");
        var mm = mmObj.AddComponent<MenuManager>();
        mmObj.AddComponent<AudioSource>();
        var modalObj = Obj("Modal");
        var modal = modalObj.AddComponent<Modal>();
        modalObj.AddComponent<AudioSource>();

        // Tagged Terrain and given a Collider; the camera's TerrainOrigin points at it.
        var terrain = Obj("Terrain", tag: "Terrain");
        terrain.AddComponent<Collider>();
        var tractor1 = Tractor("Tractor1", 0);
        // Tractor2 stands 10 to the right of Tractor1, and both start active.
        var tractor2 = Tractor("Tractor2", 10);

        // The trailer.
        var remork = Obj("Remork", null, 0, 0, -10);
        // The trailer starts 10 behind Tractor1's origin, which puts it 2 behind Tractor1's
        // FollowPoint at z -8.
        var rc = remork.AddComponent<RemorkConnection>();
        var rp = remork.AddComponent<RemorkPark>();
        remork.AddComponent<Rigidbody>().mass = 800;
        remork.AddComponent<AudioSource>();
        remork.AddComponent<GizmoRemork>();
        // The hook, the support and the front wheel colliders sit at the trailer's front, 2 to 3
        // ahead of its origin.
        rc.RemorkHook = Obj("RemorkHook", remork.transform, 0, 0.5f, 3);
        rc.RemorkHook.AddComponent<HingeJoint>();
        rc.Destek = Obj("Destek", remork.transform, 0, 0, 3);
        rc.RemorkFrontWheelColliders = Obj("FrontWheelColliders", remork.transform, 0, 0.5f, 2);
        // The two WheelColliders are 1 to each side and 1 behind the origin. Each is shared with a
        // RemorkControl below and with the GameManager at the end of Build.
        rc.LeftWheel = Add<WheelCollider>("WheelColliderL", remork.transform);
        rc.LeftWheel.transform.localPosition = new Vector3(-1, 0.5f, -1);
        rc.RightWheel = Add<WheelCollider>("WheelColliderR", remork.transform);
        rc.RightWheel.transform.localPosition = new Vector3(1, 0.5f, -1);
        var center = Obj("Center", remork.transform).transform;
        Add<RemorkControl>("WheelL", remork.transform).wheelC = rc.LeftWheel;
        Add<RemorkControl>("WheelR", remork.transform).wheelC = rc.RightWheel;
        rc.GameManagerObject = gmObj;
        // Points at the live Tractor1 in the scene, not at a template under Prefabs.
        rc.tractorPrefab = tractor1;
        rc.attached = Clip("attached");
        rp.MenuManagerObject = mmObj;
        rp.RemorkCenterPosition = center;
        // A separate root object, not a child of the trailer, with the trailer set as its target.
        Add<SameYRotation>("TrailerShadow", null).target = remork;

        // Templates, under an inactive holder.
        var prefabs = Obj("Prefabs", active: false).transform;
        // Only the holder is inactive; each template under it keeps its own active flag. In Unity
        // they are therefore inactive in the hierarchy, and GameObject.Find does not see them.
        gm.LevelPrefs = new GameObject[levelCount];
        gm.LevelFinishTimes = new float[levelCount];
        // Level i gets its park spot at x 20 + i, z 50. Level 0 lands at (20, 0, 50), the Lift's
        // position below, and level 59 at (79, 0, 50). The car position is the level origin and
        // the trailer position is 10 behind it. Every level gets the same finish time of 120.
        for (int i = 0; i < levelCount; i++)
        {
            gm.LevelPrefs[i] = Obj("Level" + i, prefabs);
            var positions = Obj("Positions", gm.LevelPrefs[i].transform).transform;
            Obj("ParkPosition", positions, 20 + i, 0, 50);
            Obj("CarPosition", positions);
            Obj("RemorkPosition", positions, 0, 0, -10);
            gm.LevelFinishTimes[i] = 120;
        }
        // LevelStatic3 holds the gate 30 ahead and an Indicator 150 ahead, both relative to the
        // template.
        gm.StaticLevelPrefab = Obj("LevelStatic3", prefabs);
        var gate = Add<RoadBlock>("Gate", gm.StaticLevelPrefab.transform);
        gate.transform.localPosition = new Vector3(0, 0, 30);
        gate.gameObject.AddComponent<Collider>();
        gate.Block = Obj("Block", gate.transform);
        gate.Block.AddComponent<Animator>();
        // The gate's level list is a comma-separated string, the same 1,3 that GateStatus gets
        // below.
        gate.ActiveLevels = "1,3";
        gate.delay = 2;
        Add<GateStatus>("GateStatus", gm.StaticLevelPrefab.transform).ActiveLevels = "1,3";
        Obj("Indicator", gm.StaticLevelPrefab.transform, 0, 0, 150).AddComponent<LookAtTarget>();
        // This template shares the name ParkPosition with each level's child but is a separate
        // object, tagged Park and given a Collider.
        gm.ParkPrefab = Obj("ParkPosition", prefabs, tag: "Park");
        gm.ParkPrefab.AddComponent<ParkingSpot>();
        gm.ParkPrefab.AddComponent<GizmoPark>();
        gm.ParkPrefab.AddComponent<Collider>();
        // The green border starts shown and the blue border hidden.
        Obj("GreenBorder", gm.ParkPrefab.transform);
        Obj("BlueBorder", gm.ParkPrefab.transform, active: false);
        gm.ArrowPrefab = Obj("Arrow", prefabs, 0, 5);
        gm.ArrowPrefab.AddComponent<ArrowGuide>();
        gm.RomorkLoad = Obj("RomorkLoads", prefabs);
        var loads = gm.RomorkLoad.AddComponent<LoadManager>();
        gm.RomorkLoad.AddComponent<AudioSource>();
        loads.wisp = Clip("wisp");
        // One load is made per count of LoadManager's LCounter, stacked in layers of nine by
        // integer division. Load1 sits at (-1, 1, -1), Load3 at (1, 1, -1), Load4 at (-1, 1, 0)
        // and Load10 at (-1, 2, -1).
        for (int i = 1; i <= loads.LCounter; i++)
        {
            var load = Obj("Load" + i, gm.RomorkLoad.transform, (i - 1) % 3 - 1, 1 + (i - 1) / 9, (i - 1) / 3 % 3 - 1);
            load.AddComponent<Loads>().LoadManagerObject = gm.RomorkLoad;
            load.AddComponent<Collider>();
        }
        gm.testCubes = Obj("TestCubes", prefabs);
        // Three cubes at x 0, 1 and 2, each with a Rigidbody.
        for (int i = 0; i < 3; i++) Obj("Cube" + i, gm.testCubes.transform, i).AddComponent<Rigidbody>();

        // Two start positions, 100 to either side of the origin on x.
        gm.StartPositions = new[] { Obj("StartPosition1", null, 100).transform, Obj("StartPosition2", null, -100).transform };
        gm.testCubeSpawnPoint = Obj("TestCubeSpawnPoint", null, 5, 5, 5).transform;
        gm.LiftObject = Obj("Lift", null, 20, 0, 50);
        gm.LiftAnimation = gm.LiftObject.AddComponent<Animator>();
        gm.ForestSoundFX = Obj("ForestSound");
        gm.ForestSoundFX.AddComponent<AudioSource>();

        // The garage.
        var garage = Obj("Garage", null, 0, 0, 500).transform;
        // The garage stands 500 ahead on z, away from the level positions near z 50.
        Obj("Platform", garage).AddComponent<RotatePlatform>();
        mm.carInstantiatePosition = Obj("GarageSpot", garage, 0, 0.5f).transform;
        // The two garage models are in the same order as CarModels, and only the first starts
        // active.
        mm.GarageCarModels = new[] { Obj("GarageTractor1", garage), Obj("GarageTractor2", garage, active: false) };

        // Cameras and ads.
        gm.PlayerCamera = Obj("PlayerCamera", null, 0, 5, -20);
        gm.PlayerCamera.AddComponent<Camera>();
        var sf = gm.PlayerCamera.AddComponent<SmoothFollow>();
        sf.Tractor1 = tractor1.transform;
        sf.Tractor2 = tractor2.transform;
        // Found by child name. If Tractor renamed FollowPoint, these would be null; for MapIcon,
        // the .gameObject access would throw.
        sf.Tractor1RomorkFollowPoint = tractor1.transform.Find("FollowPoint");
        sf.Tractor2RomorkFollowPoint = tractor2.transform.Find("FollowPoint");
        sf.TerrainOrigin = terrain.transform;
        sf.Gizmos = new[] { tractor1.transform.Find("MapIcon").gameObject, tractor2.transform.Find("MapIcon").gameObject };
        gm.AdvertiseCamera = Obj("AdvertiseCamera");
        gm.AdvertiseCamera.AddComponent<InterstitialAds>();
        gm.UnityAdsObject = Obj("UnityAds");
        gm.UnityAdsObject.AddComponent<RewardedAds>();
        mm.AdMatrisObject = Obj("AdMatris");
        mm.AdMatrisObject.AddComponent<AdMatris>();

        // The canvas: the menu with its garage and level select pages.
        var canvas = Obj("Canvas").transform;
        mm.MenuUI = Obj("Menu", canvas);
        var menu = mm.MenuUI.transform;
        // Page 0 is the garage and page 1 the level page, which starts hidden. The level buttons
        // go under page 1.
        mm.Pages = new[] { Obj("GaragePage", menu), Obj("LevelPage", menu, active: false) };
        var levelButtons = Obj("LevelButtons", mm.Pages[1].transform);
        mm.levelSelectPage = levelButtons.transform;
        mm.levels = levelButtons.AddComponent<RectTransform>();
        // Makes Level0Button to Level59Button, each with an Image, a LevelIDSend and a child text
        // showing its index.
        for (int i = 0; i < levelCount; i++)
        {
            var button = Btn("Level" + i + "Button", levelButtons.transform);
            button.gameObject.AddComponent<LevelIDSend>();
            Txt("Level" + i + "Number", button.transform, i.ToString());
        }
        var language = Obj("Language", canvas).AddComponent<Language>();
        // Only the garage title starts with text; the other three start empty.
        language.GaragePageTitle = Txt("GaragePageTitle", menu, "GARAGE");
        language.GaragePageDesc = Txt("GarageDescription", menu);
        language.LevelPageTitle = Txt("LevelPageTitle", menu);
        language.LevelPageDescription = Txt("LevelDescription", menu);
        // The Language component and the MenuManager point at the same four Text objects, one
        // through the Text and the other through its GameObject.
        mm.txt_GaragePageTitle = language.GaragePageTitle.gameObject;
        mm.txt_FooterDescription_Garage = language.GaragePageDesc.gameObject;
        mm.txt_LevelPageTitle = language.LevelPageTitle.gameObject;
        mm.txt_FooterDescription_Level = language.LevelPageDescription.gameObject;
        mm.GarageArrows = Obj("GarageArrows", menu);
        mm.LockImage = Obj("LockImage", menu, active: false);
        mm.txt_CurrentCoin = Txt("CoinText", menu);
        mm.PreviousPageButton = Obj("PreviousButton", menu);
        // Button labels live under the objects the MenuManager holds as its back, next and play
        // buttons.
        language.btn_Back = Txt("BackText", mm.PreviousPageButton.transform);
        mm.nextButton = Obj("NextButton", menu);
        language.btn_Next = Txt("NextText", mm.nextButton.transform);
        mm.playButton = Obj("PlayButton", menu);
        language.btn_Play = Txt("PlayText", mm.playButton.transform);

        // Settings, with the physics settings panel.
        mm.SettingsPage = Obj("SettingsPage", canvas, active: false);
        var settings = mm.SettingsPage.transform;
        mm.ControlSettingsButton = Btn("ControlButton", settings);
        mm.AudioSettingsButton = Btn("AudioButton", settings);
        mm.LanguageSettingsButton = Btn("LanguageButton", settings);
        // The physics panel is hooked to Tractor1 only. It has one Slider and one Text for each of
        // mass, drag, angular drag and the three mass axes.
        var physics = Obj("PhysicsPanel", settings).AddComponent<PhysicsSettings>();
        physics.car = tractor1;
        physics.slider_Mass = Add<Slider>("MassSlider", physics.transform);
        physics.slider_Drag = Add<Slider>("DragSlider", physics.transform);
        physics.slider_AngularDrag = Add<Slider>("AngularDragSlider", physics.transform);
        physics.slider_massX = Add<Slider>("MassXSlider", physics.transform);
        physics.slider_massY = Add<Slider>("MassYSlider", physics.transform);
        physics.slider_massZ = Add<Slider>("MassZSlider", physics.transform);
        physics.txt_Mass = Txt("MassText", physics.transform);
        physics.txt_Drag = Txt("DragText", physics.transform);
        physics.txt_AngularDrag = Txt("AngularDragText", physics.transform);
        physics.txt_MassX = Txt("MassXText", physics.transform);
        physics.txt_MassY = Txt("MassYText", physics.transform);
        physics.txt_MassZ = Txt("MassZText", physics.transform);

        // The HUD.
        mm.GameHUD = Obj("HUD", canvas, active: false);
        // The HUD starts hidden, like every screen made below it.
        var hud = mm.GameHUD.transform;
        gm.FuelBarProgress = Obj("FuelBar", hud).AddComponent<RectTransform>();
        gm.CurrentFuelText = Txt("FuelText", hud);
        gm.txt_LevelTime = Txt("TimeText", hud);
        gm.img_LevelTime = Add<Image>("TimeImage", hud);
        mm.txt_TotalCoinBar = Txt("CoinBarText", hud);
        // The trailer's lift, detach and load buttons live on the HUD but are held by
        // RemorkConnection.
        rc.LiftButton = Obj("LiftButton", hud);
        rc.DetachButton = Obj("DetachButton", hud);
        rc.LoadButton = Obj("LoadButton", hud);
        Obj("SteeringWheel", hud).AddComponent<SteeringWheel>();
        var loading = Add<Image>("LoadingIcon", hud);
        // RotateSprite sits on the same object as the Image it is handed.
        loading.gameObject.AddComponent<RotateSprite>().loadingIcon = loading;
        sf.ControlHUDS = Obj("Controls", hud);
        mm.LevelInfoAnimation = Obj("LevelInfo", hud);
        mm.LevelInfoAnimation.AddComponent<Animator>();
        mm.txt_LevelInfo = Txt("LevelInfoText", mm.LevelInfoAnimation.transform);

        // The success, fail, time-out, resume, rate-us and in-game menu screens.
        mm.successMenu = Obj("SuccessScreen", canvas, active: false);
        var success = mm.successMenu.transform;
        mm.txt_LevelIDSuccessful = Txt("SuccessTitle", success);
        mm.txt_TotalCoinSuccess = Txt("SuccessCoinText", success);
        mm.txt_EarnedCoin = Txt("EarnedCoinText", success);
        // The stars are Star1 to Star3, in order.
        mm.Stars = new[] { Obj("Star1", success), Obj("Star2", success), Obj("Star3", success) };
        mm.successScreenNextButton = Obj("SuccessNextButton", success);
        mm.successScreenNextButton.AddComponent<Animator>();
        mm.successScreenRetryButton = Obj("SuccessRetryButton", success);
        mm.successScreenMenuButton = Obj("SuccessMenuButton", success);
        mm.failScreen = Obj("FailScreen", canvas, active: false);
        var fail = mm.failScreen.transform;
        mm.txt_FailScreenDescription = Txt("FailText", fail);
        mm.failScreenTimeIcon = Obj("TimeIcon", fail);
        mm.failScreenCrashIcon = Obj("CrashIcon", fail);
        mm.failScreenLoadIcon = Obj("LoadIcon", fail);
        mm.FailScreenMenuButton = Obj("FailMenuButton", fail);
        mm.FailScreenRetryButton = Obj("FailRetryButton", fail);
        mm.timeOutScreen = Obj("TimeOutScreen", canvas, active: false);
        // These screen texts are fixed strings set here; nothing in this build hands them to
        // Language.
        Txt("TimeOutText", mm.timeOutScreen.transform, "TIME IS UP! 20 MORE SECONDS?");
        mm.buyExtraTimeDefault = Obj("BuyTimeButton", mm.timeOutScreen.transform);
        mm.buyExtraTimeTransparent = Obj("BuyTimeGrey", mm.timeOutScreen.transform);
        mm.resumeScreen = Obj("ResumeScreen", canvas, active: false);
        Txt("ResumeText", mm.resumeScreen.transform, "TAP TO RESUME");
        mm.RateUsScreen = Obj("RateUsScreen", canvas, active: false);
        Txt("RateUsText", mm.RateUsScreen.transform, "RATE US");
        gm.InGameMenuObject = Obj("InGameMenu", canvas, active: false);
        Txt("PausedText", gm.InGameMenuObject.transform, "PAUSED");

        // The fuel screen and the modal window.
        modal.FuelScreen = Obj("FuelScreen", canvas, active: false);
        Txt("FuelScreenText", modal.FuelScreen.transform, "OUT OF FUEL");
        modal.BuyFuelButtonFuelScreen = Btn("BuyFuelButton", modal.FuelScreen.transform);
        // The default buy-fuel button is the same object as the BuyFuelButton above, while its
        // grey twin starts hidden.
        modal.BuyFuelButtonDefault = modal.BuyFuelButtonFuelScreen.gameObject;
        modal.BuyFuelButtonTransparent = Obj("BuyFuelGrey", modal.FuelScreen.transform, active: false);
        modal.AdButtonFuelScreen = Btn("AdFuelButton", modal.FuelScreen.transform);
        modal.ModalUI = Obj("ModalWindow", canvas, active: false);
        var window = modal.ModalUI.transform;
        modal.ModalTitle = Txt("ModalTitle", window);
        modal.ModalDescription = Txt("ModalDescription", window);
        modal.ModalButtonObject = Obj("ModalButton", window);
        modal.BuyButtonObject = Obj("ModalBuyButton", window);
        modal.AdButtonObject = Obj("ModalAdButton", window);
        modal.ModalExitButton = Obj("ModalExitButton", window);
        modal.imageRightModal = Obj("ModalImage", window);
        modal.alertSFX = Clips("alert", 6);
        modal.GameManagerObject = gmObj;

        // What the managers are handed in the inspector.
        gm.CurrentCar = tractor1;
        // Tractor1 is both the current car and CarModels[0].
        gm.CarModels = new[] { tractor1, tractor2 };
        gm.Remork = remork;
        gm.rbRomork = remork.GetComponent<Rigidbody>();
        gm.romorkCenterTransform = center;
        // The load position and the three ExtraLoad objects all sit 1.5 above the trailer's
        // origin, and the extras start hidden.
        gm.RomorkLoadPosition = Obj("LoadPosition", remork.transform, 0, 1.5f).transform;
        gm.RomorkLoads = Enumerable.Range(1, 3).Select(i => Obj("ExtraLoad" + i, remork.transform, 0, 1.5f, active: false)).ToArray();
        // The GameManager shares the trailer's wheel colliders and the modal's window object
        // rather than getting copies.
        gm.RomorkWheelCollider_L = rc.LeftWheel;
        gm.RomorkWheelCollider_R = rc.RightWheel;
        gm.MenuManagerObject = mmObj;
        gm.ModalUI = modal.ModalUI;
        gm.maxFuel = 100;
        // Sound and sprite arrays are named blanks in the counts given: 5 game sounds, 10 menu
        // sounds, 5 level-status sprites and so on.
        gm.playSFX = Clips("gameSFX", 5);
        gm.liftSoundFX = Clip("liftOpen");
        gm.liftSoundClose = Clip("liftClose");
        gm.AmbienceSFX = Clip("ambience");
        mm.GameManagerObject = gmObj;
        mm.playSFX = Clips("menuSFX", 10);
        mm.nextPageSFX = Clip("nextPage");
        mm.changeCarSFX = Clip("changeCar");
        mm.LevelStatusSprites = Sprites("levelStatus", 5);
        mm.ControlSettingsIcons = Sprites("control", 3);
        mm.AudioSettingsIcons = Sprites("volume", 6);
        mm.LanguageSettingsIcons = Sprites("language", 2);
    }
}
