// Test helper: the scenes and prefabs the tests build, with the names the game's scripts find (one part per area).
using System;
using System.Collections.Generic;
using System.Linq;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Test scenes for start-up and platform: the Fabric manager prefab and the first scene's Android start gate.

public static partial class Scenes
{
    /// <summary>The "_FabricManager" prefab the host provides in Resources (a manager with one nested group).</summary>
    public static void FabricManagerPrefab()
    {
        var manager = new GameObject("_FabricManager", typeof(Fabric.FabricManager));
        GameObject music = HostTest.Make("Music", manager.transform);
        music.AddComponent<Fabric.GroupComponent>();
        HostTest.Make("Menu", music.transform).AddComponent<Fabric.GroupComponent>();
        Resources.Add("_FabricManager", manager);
    }

    /// <summary>"AndroidSDK" (the Java side's message target) with its loading panel, bar and permission prompt.</summary>
    public static void AndroidStart()
    {
        GameObject go = HostTest.Make("AndroidSDK");
        AndroidSDK sdk = go.AddComponent<AndroidSDK>();
        sdk.gameloading = HostTest.Make("Loading", go.transform);
        sdk.gameloading.AddComponent<GameLoading>();
        sdk.gameloadingbar = HostTest.Make("LoadingBar", go.transform);
        sdk.gameUI = HostTest.Make("PermissionUI", go.transform);
        sdk.gameBt = HostTest.Make("Retry", sdk.gameUI.transform);
        sdk.uitext = HostTest.Make("Text", sdk.gameUI.transform).AddComponent<Text>();
    }
}

// Test scenes for the menu: IntroMenu, Loading and Credits, the intro shot prefabs and the titles
// ("IntroMenu/IntroAnimation_Shot1", "IntroMenu/IntroAnimation_Shot2", "Title/B01_Title_LittleFox_<lang>").
// No animator controller exists: the tests play the states named here (IntroShot1End on "Take 001",
// IntroShot2ComeInEnd on "ComeIn", IntroShot2TreeHouseElevatorUp on "ElevatorUp", CreditsWaitingEnter on
// the spider's "Waiting", CreditsTouchExit on its "Touch").

public static partial class Scenes
{
    /// <summary>Languages that have a more-apps sign and a title.</summary>
    static readonly string[] MenuLangs = { "en", "fr", "zh-Hant" };

    /// <summary>Adds the IntroMenu, Loading and Credits scenes and the menu's Resources.</summary>
    public static void Menu()
    {
        SceneManager.AddScene("IntroMenu", IntroMenu);
        SceneManager.AddScene("Loading", Loading);
        SceneManager.AddScene("Credits", Credits);
        Resources.Add("IntroMenu/IntroAnimation_Shot1", IntroShot1());
        Resources.Add("IntroMenu/IntroAnimation_Shot2", IntroShot2());
        foreach (string lang in MenuLangs)
            Resources.Add("Title/B01_Title_LittleFox_" + lang, new GameObject("B01_Title_LittleFox_" + lang));
    }

    public static void IntroMenu()
    {
        new GameObject("UIAudio", typeof(UIAudio));
        new GameObject("LangConfig", typeof(LangConfig));
        new GameObject("WebPromoSDK", typeof(WebPromoSDK));
        GameObject canvas = new GameObject("Canvas", typeof(Canvas), typeof(UILoadLevel));
        MenuRect("But_SkipIntro", canvas.transform);
        GameObject world = new GameObject("Canvas_World", typeof(Canvas));
        foreach (string button in new[] { "But_StartElevator", "But_StartFox", "But_Credits", "MoreGames" })
            MenuRect(button, world.transform);
        HostTest.Set(new GameObject("MoreApp").AddComponent<MoreApp>(), "m_Canvas", new[] { canvas.GetComponent<Canvas>(), world.GetComponent<Canvas>() });
        HostTest.Make("TitlePos_16:9", null, new Vector3(0, 4, 0));
        HostTest.Make("TitlePos_4:3", null, new Vector3(0, 5, 0));
        Dark();
        GameObject mgr = HostTest.Make("IntroMenuMgr");
        HostTest.Make("Shot1", mgr.transform);
        HostTest.Make("Shot2", mgr.transform);
        HostTest.Make("CameraPos", mgr.transform, new Vector3(5, 1, 0));
        mgr.AddComponent<IntroMenuMgr>();
    }

    public static void Loading()
    {
        MainCamera();
        new GameObject("GameLoading", typeof(GameLoading));
        new GameObject("SickLoading", typeof(Animator), typeof(LoadingAnimatorCtrl));
    }

    public static void Credits()
    {
        MainCamera();
        Dark();
        GameObject canvas = new GameObject("Canvas_Credits", typeof(Canvas), typeof(UILoadLevel), typeof(UICredits));
        MenuRect("Credits_UI_WithLabel", canvas.transform);
    }

    static GameObject IntroShot1()
    {
        var shot = new GameObject("IntroAnimation_Shot1");
        HostTest.Make("C09_Intro_Animation", shot.transform).AddComponent<Animator>().AddBehaviour("Take 001", new IntroShot1End());
        GameObject cams = HostTest.Make("C09_Intro_Camera_Shot01", shot.transform);
        cams.AddComponent<Animator>();
        HostTest.Make("Camera 16:9", cams.transform).AddComponent<Camera>();
        HostTest.Make("Camera 4:3", cams.transform).AddComponent<Camera>();
        return shot;
    }

    static GameObject IntroShot2()
    {
        var shot = new GameObject("IntroAnimation_Shot2");
        GameObject tree = HostTest.Make("C01_TreehouseElements", shot.transform);
        tree.AddComponent<Animator>().AddBehaviour("ElevatorUp", new IntroShot2TreeHouseElevatorUp());
        HostTest.Make("C01_TreeHouse_Switch", tree.transform, new Vector3(1, 2, 0));
        GameObject comeIn = HostTest.Make("C09_Intro_Shot02@ComeIn", HostTest.Make("Elevator_Anim", tree.transform).transform);
        comeIn.AddComponent<Animator>().AddBehaviour("ComeIn", new IntroShot2ComeInEnd());
        Transform bone = comeIn.transform;
        foreach (string part in new[] { "DeformationSystem", "Root_M", "Spine1_M", "chest_G" })
            bone = HostTest.Make("E01_LittleFox_Rig:" + part, bone, new Vector3(0, 0.5f, 0)).transform;

        GameObject more = HostTest.Make("B02_MoreApps", shot.transform);
        more.AddComponent<Animator>();
        Transform shake = HostTest.Make("UpDown_anim", HostTest.Make("Shake_anim", more.transform).transform).transform;
        HostTest.Make("MoreApp_Icon", shake, new Vector3(-2, 1, 0)).AddComponent<MeshRenderer>().sharedMaterial = new Material();
        Transform signs = HostTest.Make("MoreApp_", more.transform).transform;
        foreach (string lang in MenuLangs)
            HostTest.Make("MoreApp_" + lang, signs);

        GameObject spider = HostTest.Make("E05_Spider@Credits_idle", HostTest.Make("E05_SpiderCredits", shot.transform).transform);
        spider.SetActive(false);
        Animator spiderAnimator = spider.AddComponent<Animator>();
        spiderAnimator.AddBehaviour("Waiting", new CreditsWaitingEnter());
        spiderAnimator.AddBehaviour("Touch", new CreditsTouchExit());
        HostTest.Make("SHIFT", HostTest.Make("CTR", spider.transform).transform, new Vector3(0, 3, 1));

        Transform cams = HostTest.Make("C09_Intro_Cam_Shot02", shot.transform).transform;
        cams = HostTest.Make("S09_Intro_Sh02", HostTest.Make("orbitAnim", cams).transform).transform;
        HostTest.Make("Camera 16:9", cams).AddComponent<Camera>();
        HostTest.Make("Camera 4:3", cams).AddComponent<Camera>();
        return shot;
    }

    /// <summary>The fade quad (UI_Dark_Obj), which moves itself in front of the main camera.</summary>
    static void Dark()
    {
        var dark = new GameObject("UI_Dark_Obj");
        dark.AddComponent<MeshRenderer>().sharedMaterial = new Material();
        dark.AddComponent<UI_Dark_Obj>();
    }

    static void MainCamera()
    {
        new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
    }

    static RectTransform MenuRect(string name, Transform parent)
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        return (RectTransform)go.transform;
    }
}

// Test scenes for the waiting room and the ending: WaitingRoom, the "Prefab/AnimalRoot" prefab (patients Bunny,
// Owl and Spider, each form's controller named "WaitingRoom_<office prefab>"), EndingScene and the developer page
// F01_DummyPage. No animator controller exists: the camera's intro states "Move169"/"Move43" carry
// WaitingRoomCameraState_Normal, its ending states "AnimalNullMove169"/"AnimalNullMove43" WaitingRoomCameraState_Ending;
// the ending elevator's "Ending" state carries EndingElevatorState_Ending and its "EndingEnd" state EndingAnimationEnd.

public static partial class Scenes
{
    /// <summary>Suffix of the camera clips and pan bounds for the screen shape.</summary>
    public static string Ratio
    {
        get { return ZalviRen.RR_ScreenState.GetScreenSize() == ZalviRen.RR_ScreenState.EScreenSize._16to9 ? "169" : "43"; }
    }

    /// <summary>A persistent Fabric manager, the WaitingRoom, EndingScene, F01_DummyPage and Loading scenes and the AnimalRoot prefab.</summary>
    public static void WaitingRoomGame()
    {
        UnityEngine.Object.DontDestroyOnLoad(new GameObject("_FabricManager", typeof(Fabric.FabricManager)));
        SceneManager.AddScene("WaitingRoom", WaitingRoom);
        SceneManager.AddScene("EndingScene", EndingScene);
        SceneManager.AddScene("F01_DummyPage", DummyPage);
        SceneManager.AddScene("Loading", Loading);
        Player.Build(() => Resources.Add("Prefab/AnimalRoot", AnimalRoot()));
    }

    /// <summary>Camera at z -10 looking at the patients (z 0); the pan area (z 5) with its bounds: Max at x ±2, Rebound at ±1.</summary>
    public static void WaitingRoom()
    {
        new GameObject("ManagerWaitingRoom", typeof(ManagerWaitingRoom));
        GameObject cam = new GameObject("Main Camera", typeof(Camera), typeof(Animator), typeof(WaitingRoomCamera)) { tag = "MainCamera" };
        cam.transform.position = new Vector3(0, 0, -10);
        foreach (string ratio in new[] { "169", "43" })
        {
            cam.GetComponent<Animator>().AddBehaviour("Move" + ratio, new WaitingRoomCameraState_Normal());
            cam.GetComponent<Animator>().AddBehaviour("AnimalNullMove" + ratio, new WaitingRoomCameraState_Ending());
        }
        Dark();
        GameObject area = HostTest.Make("CameraTranslate", null, new Vector3(0, 0, 5));
        area.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
        HostTest.Make("LeftMax" + Ratio, area.transform, new Vector3(2, 0, 0));
        HostTest.Make("LeftRebound" + Ratio, area.transform, new Vector3(1, 0, 0));
        HostTest.Make("RightRebound" + Ratio, area.transform, new Vector3(-1, 0, 0));
        HostTest.Make("RightMax" + Ratio, area.transform, new Vector3(-2, 0, 0));
        area.AddComponent<CameraTranslate>();
        HostTest.Make("Swing_GRP (1)");
        HostTest.Make("WaitingRoom_Lighting");

        GameObject canvas = HostTest.Make("Canvas_WaitingRoom");
        ExitDialog exit = canvas.AddComponent<ExitDialog>();
        GameObject exitButton = RoomButton("Btn_Exit", canvas.transform, exit.Exit);
        GameObject dialog = HostTest.Make("ExitDialog", canvas.transform);
        RoomButton("Btn_No", dialog.transform, exit.NO);
        exitButton.SetActive(false);
        dialog.SetActive(false);
        HostTest.Set(exit, "exitButton", exitButton);
        HostTest.Set(exit, "exitDiamlogImage", dialog);
        RoomButton("Btn_SwitchOrder", canvas.transform, null).AddComponent<SwitchAnimalOrder>();
    }

    /// <summary>The ending set: elevator animator, ending light (off), camera target, the manager and the ending music.</summary>
    public static void EndingScene()
    {
        Animator elevator = new GameObject("EndingElevator").AddComponent<Animator>();
        elevator.AddBehaviour("Ending", new EndingElevatorState_Ending());
        elevator.AddBehaviour("EndingEnd", new EndingAnimationEnd());
        GameObject light = HostTest.Make("EndingLight");
        light.SetActive(false);
        GameObject target = HostTest.Make("EndingCameraTarget", null, new Vector3(3, 1, -6));
        EndingSceneManager manager = new GameObject("EndingSceneManager", typeof(EndingSceneAudioManager)).AddComponent<EndingSceneManager>();
        HostTest.Set(manager, "m_CameraTarget", target.transform);
        HostTest.Set(manager, "m_EndingAnimator", elevator);
        HostTest.Set(manager, "m_Light", light);
    }

    /// <summary>Camera at the origin and two page objects (z 5) with colliders.</summary>
    public static void DummyPage()
    {
        new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
        new GameObject("SelectScene", typeof(SelectScene));
        HostTest.Make("F01_DummyPage_Owl_WholeInWing", null, new Vector3(-1, 0, 5)).AddComponent<BoxCollider>();
        HostTest.Make("F01_DummyPage_SpiderCold", null, new Vector3(1, 0, 5)).AddComponent<BoxCollider>();
    }

    /// <summary>
    /// AnimalRoot/Animals with Bunny (authored form 1), Owl and Spider (form 0) at x -2, 0, 2. Bunny's form 1 turns on
    /// its Hat, resizes its collider, adds a second material to Body, moves Shadow to (-2, -1, 1) and puts the texture
    /// "BunnyPatch" on Body's shared material; Bunny also hides "Swing_GRP (1)" while shown.
    /// </summary>
    static GameObject AnimalRoot()
    {
        var root = new GameObject("AnimalRoot");
        Transform animals = HostTest.Make("Animals", root.transform).transform;
        HostTest.Set(root.AddComponent<AnimalTriggerManager>(), "m_Animals", animals);
        GameObject bunny = Patient("Bunny", animals, 1, -2, "Bunny_Wound", "Bunny_StomachAche", "Bunny_Sunburn");
        Patient("Owl", animals, 0, 0, "Owl_BrokenBones", "Owl_Flea", "Owl_HoleWing");
        Patient("Spider", animals, 0, 2, "Spider_Cold", "Spider_BrokenBones", "Spider_Bump");

        bunny.AddComponent<SwingSetActive>();
        GameObject hat = HostTest.Make("Hat", bunny.transform);
        hat.SetActive(false);
        MeshRenderer body = HostTest.Make("Body", bunny.transform).AddComponent<MeshRenderer>();
        body.sharedMaterial = new Material { name = "BunnyFur" };
        Effect<AEESetActive>(bunny, "m_Active", true, "m_Object", hat);
        Effect<AEESetBoxCollider>(bunny, "m_Target", bunny.GetComponent<BoxCollider>(), "m_Center", new Vector3(0, 0.5f, 0), "m_Size", new Vector3(1, 2, 1));
        Effect<AEESetMaterialArray>(bunny, "m_AddMaterial", new Material { name = "Bandage" }, "m_Renderer", body);
        Effect<AEESetPosition>(bunny, "m_Target", HostTest.Make("Shadow", bunny.transform).transform, "m_Position", new Vector3(-2, -1, 1));
        Effect<AEESetTexture>(bunny, "m_Material", body.sharedMaterial, "m_Texture", new Texture2D(2, 2, TextureFormat.RGB24, false) { name = "BunnyPatch" });
        return root;
    }

    static GameObject Patient(string name, Transform parent, int order, float x, params string[] forms)
    {
        GameObject patient = HostTest.Make(name, parent);
        patient.AddComponent<BoxCollider>();
        HostTest.Make("Model", patient.transform).AddComponent<Animator>();
        AnimalOrder animalOrder = patient.AddComponent<AnimalOrder>();
        animalOrder.order = order;
        animalOrder.animalConfigList = new List<AnimalConfig>();
        foreach (string form in forms)
            animalOrder.animalConfigList.Add(new AnimalConfig { animatorContrl = new RuntimeAnimatorController { name = "WaitingRoom_" + form }, localPosition = new Vector3(x, 0, 0) });
        return patient;
    }

    /// <summary>An effect of form 1 with its inspector values (name, value pairs).</summary>
    static void Effect<T>(GameObject patient, params object[] values) where T : AnimalExtraEffect
    {
        T effect = patient.AddComponent<T>();
        HostTest.Set(effect, "m_Order", 1);
        for (int i = 0; i < values.Length; i += 2)
            HostTest.Set(effect, (string)values[i], values[i + 1]);
    }

    /// <summary>A button whose scene listener is the handler; with a handler it also clicks on pointer down.</summary>
    static GameObject RoomButton(string name, Transform parent, UnityEngine.Events.UnityAction handler)
    {
        GameObject button = HostTest.Make(name, parent);
        button.AddComponent<Button>();
        if (handler != null)
        {
            button.GetComponent<Button>().onClick.AddListener(handler);
            button.AddComponent<UIClickAudio>();
        }
        return button;
    }
}

// Test scene: the DoctorOffice. The office objects the scripts find by name, the patient prefab that
// LoadAnimalPrefab loads from Resources, tools added to the tray, and the player's part: the states the
// patient's, bubble's and tray's animator controllers would play, and one finger's touches.

public static partial class Scenes
{
    static Vector2 s_Finger;

    /// <summary>
    /// Loads DoctorOffice for a patient prefab (e.g. "Bunny_Wound") as the waiting room leaves it
    /// (justTest false, patient "Bunny" at form 0, 7 patients left) or the developer page (justTest true).
    /// patient adds parts to the prefab before it is stored. Then add tools (AddTool) and play Arrive.
    /// </summary>
    public static void Office(string animalPrefabName, bool justTest = false, Action<GameObject> patient = null)
    {
        SelectScene.AnimalPrefabName = animalPrefabName;
        SelectScene.JustTest = justTest;
        ManagerWaitingRoom.SeletcAnimalName = animalPrefabName.Split('_')[0];
        ManagerWaitingRoom.SelectAnimalCurrentIndex = 0;
        ManagerWaitingRoom.CurrentAnimalNum = 7;
        TreatTool.CurrentTool = null;
        if (Fabric.FabricManager.Instance == null)
            UnityEngine.Object.DontDestroyOnLoad(new GameObject("_FabricManager", typeof(Fabric.FabricManager)));
        Player.Build(() => Resources.Add(animalPrefabName, Patient(animalPrefabName, patient)));
        SceneManager.AddScene("DoctorOffice", OfficeObjects);
        SceneManager.Load("DoctorOffice");
    }

    /// <summary>The patient prefab: the animal class and disease from the name, its Animator in
    /// Disease_Show with the office's state behaviours, the "Treat" trigger, skin, look-at bones and targets.</summary>
    static GameObject Patient(string prefabName, Action<GameObject> extra)
    {
        string[] parts = prefabName.Split('_');
        var root = new GameObject(prefabName);
        var animal = (AnimalBase)root.AddComponent(typeof(AnimalBase).Assembly.GetType(parts[0]));
        string d = parts[1].Replace("StomachAche", "StomacheAche").Replace("WholeinWing", "WholeInWing").Replace("HoleWing", "WholeInWing");
        animal.disease = (DiseaseType)Enum.Parse(typeof(DiseaseType), d);
        var animator = root.AddComponent<Animator>();
        animator.AddBehaviour("Disease_Show", new AnimalState_Show());
        foreach (string s in new[] { "Disease_Idle", "HappyIdle" }) animator.AddBehaviour(s, new AnimalState_SelectTool());
        foreach (string s in new[] { "Reaction1", "Reaction2", "Reaction3" }) animator.AddBehaviour(s, new AnimalState_ToolReaction());
        animator.AddBehaviour("WaveGoodbye", new AnimalState_WaveGoodbye());
        animator.Play("Disease_Show");
        root.AddComponent<AnimalLookAt>();

        GameObject trigger = HostTest.Make("TreatTrigger", root.transform, new Vector3(0, 1, 0));
        trigger.tag = "Treat";
        trigger.layer = LayerMask.NameToLayer("TreatTrigger");
        var box = trigger.AddComponent<BoxCollider>();
        box.size = new Vector3(3, 3, 1);
        box.isTrigger = true;
        HostTest.Make("Body", root.transform).AddComponent<SkinnedMeshRenderer>().sharedMaterial = new Material { name = "Skin" };
        HostTest.Make("chest_for_unity", root.transform, new Vector3(0, 1, 0));
        HostTest.Make("head_for_unity", root.transform, new Vector3(0, 1.6f, 0));
        HostTest.Make("L_eyeball", HostTest.Make("L_eyeball_grp", root.transform, new Vector3(-0.2f, 1.7f, -0.3f)).transform);
        HostTest.Make("R_eyeball", HostTest.Make("R_eyeball_grp", root.transform, new Vector3(0.2f, 1.7f, -0.3f)).transform);
        GameObject look = HostTest.Make("LookTarget", root.transform, new Vector3(0, 1.6f, -1));
        HostTest.Make("HeadLookAtTarget", look.transform);
        HostTest.Make("ChestLookAtTarget", look.transform, new Vector3(0, -0.6f, 0));
        GameObject eye = HostTest.Make("EyeTarget", look.transform, new Vector3(0, 0.1f, 0));
        HostTest.Make("L_Eye", eye.transform, new Vector3(-0.2f, 0, 0));
        HostTest.Make("R_Eye", eye.transform, new Vector3(0.2f, 0, 0));
        if (extra != null) extra(root);
        return root;
    }

    /// <summary>What the DoctorOffice scene holds (camera at CameraLocation1 looking +z at the patient
    /// at the origin; the tray 6 units in front of the patient, below).</summary>
    static void OfficeObjects()
    {
        GameObject cam = HostTest.Make("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraMove>();
        HostTest.Make("CameraLocation1", null, new Vector3(0, 1, -12));
        HostTest.Make("CameraLocation2", null, new Vector3(0, 1, -10));
        HostTest.Make("CameraLocation3", null, new Vector3(0, 1, -7));
        GameObject dark = HostTest.Make("UI_Dark_Obj");
        dark.AddComponent<MeshRenderer>().sharedMaterial = new Material();
        dark.AddComponent<UI_Dark_Obj>();

        GameObject office = HostTest.Make("Office");
        GameObject tray = HostTest.Make("D41_NewToolSelector", office.transform, new Vector3(0, -0.8f, -6));
        tray.AddComponent<ToolSelector>();
        tray.AddComponent<Animator>().AddBehaviour("Down", new ToolSelectorState_Down());
        GameObject upDown = HostTest.Make("UpDown_anim", HostTest.Make("Shake_anim", tray.transform).transform);
        GameObject button = HostTest.Make("D41_NewToolSelector_Button", upDown.transform, new Vector3(3.4f, 0, 0));
        button.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 0.6f);
        button.AddComponent<ButtonTap>();
        HostTest.Make("D21_WardrobeEyeSightTest", HostTest.Make("D21_Wardrobe_glasses", office.transform).transform).AddComponent<MeshRenderer>();
        GameObject bubble = HostTest.Make("Bubble", office.transform, new Vector3(-2, 2.5f, -4));
        bubble.AddComponent<PlayMovie>().GetComponent<MMT.MobileMovieTexture>().Length = 2f;
        bubble.AddComponent<Animator>().AddBehaviour("Close", new BubbleState_Close());
        HostTest.Make("Movie", bubble.transform);
        GameObject skip = HostTest.Make("SkipMovie", office.transform, new Vector3(-3, 2.5f, -6));
        skip.AddComponent<BoxCollider>();
        skip.AddComponent<MeshRenderer>();
        skip.AddComponent<SkipMovie>();
        GameObject light = HostTest.Make("ToolHighlight", office.transform);
        light.AddComponent<Animator>();

        GameObject hints = HostTest.Make("HintListener");
        hints.AddComponent<HintListener>();
        foreach (string h in new[] { "ToolSelector", "ToolSelectorButton", "Wardrobe", "XRay" }) HostTest.Make(h, hints.transform).SetActive(false);

        GameObject canvas = HostTest.Make("Canvas_Office");
        canvas.AddComponent<Canvas>();
        var load = canvas.AddComponent<UILoadLevel>();
        GameObject back = UI("Btn_BackToWaitingRoom", canvas.transform);
        back.AddComponent<Image>();
        back.AddComponent<Button>().onClick.AddListener(load.BackToWaitingRoom);
        var look = back.AddComponent<UIButtonSet>();
        HostTest.Set(look, "newSprite", new Sprite { name = "Done" });
        HostTest.Set(look, "newPresedSprite", new Sprite { name = "DonePressed" });
        UI("StatusIndicator", canvas.transform).AddComponent<Animator>();
        GameObject bar = UI("StatusBar", canvas.transform);
        bar.AddComponent<StatusBar>();
        for (int i = 0; i < 3; i++)
        {
            GameObject slot = UI("Slot" + i, bar.transform);
            GameObject items = UI("Items", slot.transform);
            foreach (string item in Enum.GetNames(typeof(ToolType)).Append("MedicineBat"))
            {
                GameObject image = UI(item, items.transform);
                image.AddComponent<Image>();
                ((RectTransform)image.transform).sizeDelta = new Vector2(100, 100);
            }
            UI("GreenFill", slot.transform).AddComponent<Image>();
            UI("GreenOverlay", slot.transform);
            UI("Check", slot.transform);
        }
        GameObject fast = UI("Btn_FastComplete", canvas.transform);
        fast.AddComponent<Button>();
        fast.AddComponent<AnimalFastComplete>();

        GameObject managers = HostTest.Make("OfficeManager");
        foreach (Type t in new[] { typeof(UserInput), typeof(AnimalManager), typeof(AnimalHappy), typeof(AutoDeny), typeof(ToolAudioManager), typeof(SelectorTriggerMgr) })
            managers.AddComponent(t);
        HostTest.Set(managers.AddComponent<ToolHighlight>(), "m_HighLight", light.transform);
        var mixer = new AudioMixer();
        mixer.AddSnapshot("bubbleOff");
        mixer.AddSnapshot("bubbleOn");
        managers.AddComponent<OfficeAudioManager>().audioMixer = mixer;
        HostTest.Set(managers.AddComponent<DoctorOffice>(), "sunGlassMat", new Material { name = "SunGlasses" });
        managers.AddComponent<LoadAnimalPrefab>();
    }

    static GameObject UI(string name, Transform parent)
    {
        var go = new GameObject(name);
        go.AddComponent<RectTransform>();
        go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>
    /// Adds a tool of class T named name to the next slot of the tray: a collider, ToolFly and a child 0
    /// "Model". setup sets inspector values (and may add parts) before the tool wakes. Add tools after
    /// Office and before the first frame; each gets hint children named after its toolName (and "_Tap").
    /// </summary>
    public static T AddTool<T>(string name, Action<T> setup = null) where T : TreatTool
    {
        T tool = null;
        Transform upDown = GameObject.Find("D41_NewToolSelector/Shake_anim/UpDown_anim").transform;
        Player.Build(() =>
        {
            GameObject slot = HostTest.Make("Slot_" + name, upDown, new Vector3(-3f + 0.8f * (upDown.childCount - 1), 0, 0));
            GameObject go = HostTest.Make(name, slot.transform);
            go.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 0.6f);
            go.AddComponent<ToolFly>();
            HostTest.Make("Model", go.transform);
            tool = go.AddComponent<T>();
            if (setup != null) setup(tool);
        });
        Transform hints = HintListener.Instance.transform;
        foreach (string h in new[] { tool.toolName, tool.toolName + "_Tap" })
            if (hints.Find(h) == null) HostTest.Make(h, hints).SetActive(false);
        return tool;
    }

    /// <summary>Cotton whose swipes clean the patient's skin through textures Wound0..Wound(textures-1).</summary>
    public static Cotton Cotton(int textures = 4)
    {
        var skin = new Texture[textures];
        for (int i = 0; i < textures; i++) skin[i] = new Texture2D(1, 1, TextureFormat.RGB24, false) { name = "Wound" + i };
        return AddTool<Cotton>("Cotton", c =>
        {
            HostTest.Set(c, "m_SkinRenderer", AnimalBase.Instance.GetComponentInChildren<SkinnedMeshRenderer>());
            HostTest.Set(c, "m_SkinTexture", skin);
        });
    }

    /// <summary>Plaster with its animated model and box.</summary>
    public static Plaster Plaster()
    {
        return AddTool<Plaster>("Plaster", p =>
        {
            Transform model = p.transform.GetChild(0);
            model.gameObject.AddComponent<Animator>();
            HostTest.Make("D07_PlasterBox_Main", model);
        });
    }

    /// <summary>The farewell carrot (ExtraCarrot) for this patient.</summary>
    public static ExtraCarrot ExtraCarrot()
    {
        return AddTool<ExtraCarrot>("ExtraCarrot", c => HostTest.Set(c, "AnimalSick", SelectScene.AnimalPrefabName));
    }

    /// <summary>A prop no patient needs (UselessTool) that looks like the given tool.</summary>
    public static UselessTool Useless(ToolType looksLike)
    {
        return AddTool<UselessTool>("Useless", u => HostTest.Set(u, "toolType", looksLike));
    }

    // ---- the states the controllers would play ----

    public static AnimalBase Animal { get { return AnimalBase.Instance; } }
    public static Animator AnimalAnimator { get { return AnimalBase.Instance.GetComponent<Animator>(); } }
    public static Animator Tray { get { return ToolSelector.Instance.GetComponent<Animator>(); } }

    /// <summary>Runs frames until the animator's current state has played to its end (at most 10 s),
    /// then plays next (as the controller's exit transition would).</summary>
    public static void Finish(Animator animator, string next)
    {
        for (int i = 0; i < 600 && animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f; i++) Player.Step();
        animator.Play(next);
    }

    /// <summary>First frame, then the show clip ends (Disease_Idle): the bubble opens and its movie plays.</summary>
    public static void EndShow()
    {
        Player.Step();
        Finish(AnimalAnimator, "Disease_Idle");
    }

    /// <summary>Runs until the bubble is gone (movie end, Close clip, PlayMovieEnd), then the tray's Down
    /// clip ends (Idle) and the camera arrives.</summary>
    public static void EndMovie()
    {
        for (int i = 0; i < 1200 && UnityEngine.Object.FindObjectOfType<PlayMovie>() != null; i++) Player.Step();
        Finish(Tray, "Idle");
        Player.Run(1f);
    }

    /// <summary>The whole arrival: show, movie, tray down; tools can be picked after it.</summary>
    public static void Arrive()
    {
        EndShow();
        EndMovie();
    }

    // ---- one finger ----

    public static Vector2 ScreenOf(Vector3 world)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(world);
        return new Vector2(p.x, p.y);
    }

    /// <summary>The screen point over the middle of the patient's trigger.</summary>
    public static Vector2 OverAnimal { get { return ScreenOf(Animal.transform.position + new Vector3(0, 1, 0)); } }

    public static void Touch(Vector2 position, TouchPhase phase)
    {
        s_Finger = position;
        Input.SetTouch(0, position, phase);
        Player.Step();
    }

    /// <summary>Finger down on the tool, then held one frame (the tool is picked on its first touch-down).</summary>
    public static void Pick(Component tool)
    {
        Touch(ScreenOf(tool.transform.position), TouchPhase.Began);
        Player.Step();
    }

    /// <summary>Moves the finger to a screen point over some frames.</summary>
    public static void DragTo(Vector2 to, int frames = 6)
    {
        Vector2 from = s_Finger;
        for (int i = 1; i <= frames; i++) Touch(Vector2.Lerp(from, to, (float)i / frames), TouchPhase.Moved);
    }

    /// <summary>Back-and-forth horizontal strokes of the given length in pixels, 6 frames each.</summary>
    public static void Swipe(int strokes, float length = 300f)
    {
        for (int s = 0; s < strokes; s++) DragTo(s_Finger + new Vector2(s % 2 == 0 ? length : -length, 0));
    }

    public static void Release()
    {
        Touch(s_Finger, TouchPhase.Ended);
        Player.Step();
    }

    public static void Tap(Vector2 position)
    {
        Touch(position, TouchPhase.Began);
        Release();
    }

    /// <summary>Fabric posts so far.</summary>
    public static IReadOnlyList<string> Posted { get { return Fabric.EventManager.Instance.Posted; } }
}

// Test scene parts for the treatment tools: tools for the office tray (Scenes.AddTool) with the
// inspector values and parts their scripts read, and the patient parts they work on (Scenes.Office's patient).

public static partial class Scenes
{
    // User layer of the spots a RaycastCheck looks for (off TreatTrigger, where the patient's own trigger is).
    public const int SpotLayer = 10;

    static Animator ModelAnimator(Component tool)
    {
        return tool.transform.GetChild(0).gameObject.AddComponent<Animator>();
    }

    // A RaycastCheck on the tool's model, looking for the spot layer.
    static void Check(Component tool)
    {
        HostTest.Set(tool.transform.GetChild(0).gameObject.AddComponent<RaycastCheck>(), "layerMask", (LayerMask)(1 << SpotLayer));
    }

    // A patient part with a box collider (size x size x 0.2) on a layer; "Treat"-tagged on TreatTrigger.
    static GameObject Part(string name, Transform parent, Vector3 position, int layer, float size = 0.6f)
    {
        GameObject go = HostTest.Make(name, parent, position);
        go.layer = layer;
        if (layer == LayerMask.NameToLayer("TreatTrigger")) go.tag = "Treat";
        go.AddComponent<BoxCollider>().size = new Vector3(size, size, 0.2f);
        return go;
    }

    // A MeshAnimationGo on the tool's model (or on a childless part) showing one stage mesh at a time.
    static MeshAnimationGo Stages(Component tool, params string[] stages)
    {
        Transform model = tool.transform.childCount > 0 ? tool.transform.GetChild(0) : tool.transform;
        var meshes = new GameObject[stages.Length];
        for (int i = 0; i < stages.Length; i++) meshes[i] = HostTest.Make(stages[i], model);
        var go = model.gameObject.AddComponent<MeshAnimationGo>();
        HostTest.Set(go, "meshsGo", meshes);
        return go;
    }

    /// <summary>Screen point over a patient part (path under the patient).</summary>
    public static Vector2 Over(string part)
    {
        return ScreenOf(Animal.transform.Find(part).position);
    }

    public static Carrot Carrot()
    {
        return AddTool<Carrot>("Carrot", c => HostTest.Set(c, "AnimalSick", SelectScene.AnimalPrefabName));
    }

    public static Apple Apple()
    {
        return AddTool<Apple>("Apple", a => Stages(a, "Whole", "Bitten", "Core"));
    }

    /// <summary>The glass: its WaterControl (cut plane between markers at local y 0 and 1), bound to the head
    /// once drunk from.</summary>
    public static Water Water()
    {
        return AddTool<Water>("Water", Glass);
    }

    static void Glass(TreatTool w)
    {
        var water = w.gameObject.AddComponent<WaterControl>();
        HostTest.Set(water, "cutPlane", HostTest.Make("CutPlane", w.transform).AddComponent<Slicer>().transform);
        foreach (string m in new[] { "cutModel", "lowerL", "lowerR", "upperL", "upperR" })
        {
            GameObject marker = HostTest.Make(m, w.transform, new Vector3(m.EndsWith("L") ? -0.1f : 0.1f, m.StartsWith("upper") ? 1 : 0, 0));
            marker.AddComponent<MeshRenderer>();
            HostTest.Set(water, m, marker.transform);
        }
        var bind = w.gameObject.AddComponent<BindMesh>();
        HostTest.Set(bind, "bind", GameObject.Find("head_for_unity").transform);
        bind.working = false;
    }

    /// <summary>The cool pack, its press animator and effects: the "Frost" animator, the "Wrapper" that goes,
    /// the patient's "Body" texture switched to "Cooled".</summary>
    public static CoolPack CoolPack()
    {
        return AddTool<CoolPack>("CoolPack", c =>
        {
            ModelAnimator(c);
            var fx = new Effect[] { HostTest.Make("Frost").AddComponent<AnimationEffect>(), c.gameObject.AddComponent<DestroyEffect>(), c.gameObject.AddComponent<SwitchTextureEffect>() };
            HostTest.Set(fx[0], "animator", fx[0].gameObject.AddComponent<Animator>());
            HostTest.Set(fx[1], "destroyObject", HostTest.Make("Wrapper", c.transform.GetChild(0)));
            HostTest.Set(fx[2], "switchObject", AnimalBase.Instance.transform.Find("Body").gameObject);
            HostTest.Set(fx[2], "switchTexture", new Texture2D(1, 1, TextureFormat.RGB24, false) { name = "Cooled" });
            HostTest.Set(c, "effect", fx);
        });
    }

    /// <summary>Sunburnt patient: Head_obj and Body_OBJ meshes ("_MaskMultiply" white), SetCoolPackColor, and
    /// under "Sunburn" a head and a body part (SetHeadColor, SetBodyColor: three fades each) on the spot layer.</summary>
    public static void Sunburn(GameObject patient)
    {
        foreach (string n in new[] { "Head_obj", "Body_OBJ" })
        {
            var m = new Material { name = n };
            m.SetColor("_MaskMultiply", Color.white);
            HostTest.Make(n, patient.transform).AddComponent<SkinnedMeshRenderer>().sharedMaterial = m;
        }
        patient.AddComponent<SetCoolPackColor>();
        Transform parts = HostTest.Make("Sunburn", patient.transform).transform;
        Part("SunburnHead", parts, new Vector3(-0.7f, 1.5f, -0.7f), SpotLayer).AddComponent<SetHeadColor>();
        Part("SunburnBody", parts, new Vector3(0.7f, 0.5f, -0.7f), SpotLayer).AddComponent<SetBodyColor>();
    }

    public static SunburnBalm SunburnBalm()
    {
        return AddTool<SunburnBalm>("SunburnBalm", b =>
        {
            ModelAnimator(b);
            Check(b);
            HostTest.Set(b, "triggerParent", AnimalBase.Instance.transform.Find("Sunburn"));
            HostTest.Set(b, "actionMax", 6);
        });
    }

    /// <summary>Patient with a cold: the "Mouth" (spot layer) the medicine looks for, the "Nose" the spray binds
    /// to, EatNoseSpray on the NoseSpray clip.</summary>
    public static void Cold(GameObject patient)
    {
        Part("Mouth", patient.transform, new Vector3(0, 0.9f, -0.7f), SpotLayer);
        HostTest.Make("Nose", patient.transform, new Vector3(0, 1.8f, -0.8f));
        patient.GetComponent<Animator>().AddBehaviour("NoseSpray", new EatNoseSpray());
    }

    public static Medicine Medicine()
    {
        return AddTool<Medicine>("Medicine", m => { ModelAnimator(m); Check(m); });
    }

    public static NoseSpray NoseSpray()
    {
        return AddTool<NoseSpray>("NoseSpray", s =>
        {
            ModelAnimator(s);
            HostTest.Set(s.gameObject.AddComponent<BindMesh>(), "bind", GameObject.Find("Nose").transform);
        });
    }

    /// <summary>Stung patient: Cyst1 (left) and Cyst2 (right), each a Beesting and Cyst with "Cyst_ForUnity" and
    /// "Sting_ForUnity" colliders (Treat, TreatTrigger), a "Hint", the sting's animator (Pulling, End) and a
    /// BindMesh to a bone there. The patient's own trigger goes last so rays meet the cysts first.</summary>
    public static void Stings(GameObject patient)
    {
        int treat = LayerMask.NameToLayer("TreatTrigger");
        for (int i = 1; i <= 2; i++)
        {
            Vector3 at = new Vector3(i == 1 ? -1.2f : 1.2f, 1.2f, -0.7f);
            GameObject unit = HostTest.Make("Cyst" + i, patient.transform, at);
            GameObject cyst = Part("Cyst_ForUnity", unit.transform, Vector3.zero, treat, 1f);
            cyst.AddComponent<MeshRenderer>();
            GameObject sting = Part("Sting_ForUnity", unit.transform, new Vector3(0, 0.4f, -0.15f), treat, 0.2f);
            var animator = unit.AddComponent<Animator>();
            animator.AddBehaviour("Pulling", new CystState_Pulling());
            animator.AddBehaviour("End", new CystState_End());
            var bs = unit.AddComponent<Beesting>();
            HostTest.Set(bs, "m_HintObject", HostTest.Make("Hint", unit.transform));
            HostTest.Set(bs, "m_Collider", sting.GetComponent<Collider>());
            HostTest.Set(unit.AddComponent<Cyst>(), "m_Collider", cyst.GetComponent<Collider>());
            var bind = unit.AddComponent<BindMesh>();
            HostTest.Set(bind, "bind", HostTest.Make("StingBone" + i, patient.transform, at).transform);
            bind.working = false;
        }
        patient.transform.Find("TreatTrigger").SetAsLastSibling();
    }

    public static Tweezers Tweezers()
    {
        return AddTool<Tweezers>("Tweezers", t =>
        {
            ModelAnimator(t);
            HostTest.Set(t, "m_Head", t.transform.GetChild(0));
            HostTest.Set(t, "m_LayerMask", (LayerMask)LayerMask.GetMask("TreatTrigger"));
        });
    }

    public static Onion Onion()
    {
        return AddTool<Onion>("Onion", o => HostTest.Make("Juice", o.transform.GetChild(0)).AddComponent<ParticleSystem>());
    }

    /// <summary>Patient with fleas: under "Fleas" Flea1 (left) and Flea2 (right), TriggerLife of two lives
    /// (Treat, TreatTrigger, met before the patient's trigger); under "Spots" Spot1..3 (spot layer) with a
    /// hidden "Foam".</summary>
    public static void FleaSpots(GameObject patient)
    {
        Transform fleas = HostTest.Make("Fleas", patient.transform).transform;
        for (int i = 1; i <= 2; i++)
            Part("Flea" + i, fleas, new Vector3(i == 1 ? -1.2f : 1.2f, 1.2f, -0.7f), LayerMask.NameToLayer("TreatTrigger"), 1f).AddComponent<TriggerLife>().life = 2;
        Transform spots = HostTest.Make("Spots", patient.transform).transform;
        Vector3[] at = { new Vector3(-1, 0.4f, -0.7f), new Vector3(1, 0.4f, -0.7f), new Vector3(0, 2.2f, -0.7f) };
        for (int i = 0; i < 3; i++)
            HostTest.Make("Foam", Part("Spot" + (i + 1), spots, at[i], SpotLayer).transform).SetActive(false);
        patient.transform.Find("TreatTrigger").SetAsLastSibling();
    }

    public static Comb Comb()
    {
        return AddTool<Comb>("Comb", c =>
        {
            ModelAnimator(c);
            HostTest.Make("Dust", HostTest.Make("Particles", c.transform.GetChild(0)).transform).AddComponent<EllipsoidParticleEmitter>().emit = false;
            HostTest.Set(c, "triggerParent", AnimalBase.Instance.transform.Find("Fleas"));
        });
    }

    public static FleaShampoo FleaShampoo()
    {
        return AddTool<FleaShampoo>("FleaShampoo", f =>
        {
            ModelAnimator(f);
            Check(f);
            HostTest.Set(f, "shampooParent", AnimalBase.Instance.transform.Find("Spots"));
        });
    }

    /// <summary>The bandage wound in three swipes: the patient's "CureBandage" (hidden until the first swipe)
    /// whose animator plays its "Wrap" clip slice by slice; the tool's stage meshes and a one-stage knot.</summary>
    public static Bandage WrapBandage()
    {
        return AddTool<Bandage>("Bandage", b =>
        {
            GameObject cure = HostTest.Make("CureBandage", AnimalBase.Instance.transform);
            var wrap = cure.AddComponent<Animator>();
            wrap.Play("Wrap");
            HostTest.Set(b, "cure_Grp", cure);
            HostTest.Set(b, "actionAnimator", wrap);
            HostTest.Set(b, "actionTime", 3);
            Stages(b, "Roll", "Half", "Empty");
            Stages(HostTest.Make("Knot", b.transform).transform, "Tied");
        });
    }

    /// <summary>The bandage done in bandageMax (3) swipes: the patient's "BandageWrap" stages (Wrap0..3) step
    /// per swipe, the tool's roll (Roll, Half, Empty) follows the share done.</summary>
    public static BandageMeshAnim BandageMeshAnim()
    {
        return AddTool<BandageMeshAnim>("BandageMeshAnim", b =>
        {
            Transform wrap = HostTest.Make("BandageWrap", AnimalBase.Instance.transform).transform;
            HostTest.Set(b, "meshAnimation", Stages(wrap, "Wrap0", "Wrap1", "Wrap2", "Wrap3"));
            HostTest.Set(b, "bandageMax", 3);
            Stages(b, "Roll", "Half", "Empty");
        });
    }
}

// Test scene parts for the office's extras: the X-ray machine and its picture (XRayTask), fleas, the
// extra tools, the glasses drawer and the wardrobe. Built on Scenes.Office.

public static partial class Scenes
{
    static GameObject Box(string name, Transform parent, Vector3 position, float size = 0.3f)
    {
        GameObject go = HostTest.Make(name, parent, position);
        go.AddComponent<BoxCollider>().size = new Vector3(size, size, size);
        return go;
    }

    // ---- X-ray ----

    /// <summary>Patient parts: its trigger moved under "Triggers"; "XRay" (XRayTask) in front: child 0 "XRayTexture"
    /// (lights, "XRayButton", drag surface "Board" on layer XRay, "BonePos", "Items": a tappable "Item" and
    /// a bone "BoneCurve/BoneMid/Bone").</summary>
    public static void XRayPicture(GameObject patient, bool completeReaction)
    {
        Transform triggers = HostTest.Make("Triggers", patient.transform).transform;
        patient.transform.Find("TreatTrigger").SetParent(triggers, true);
        GameObject xray = HostTest.Make("XRay", patient.transform, new Vector3(0, 2.2f, -4));
        Transform texture = HostTest.Make("XRayTexture", xray.transform).transform;
        GameObject xrayAnimal = HostTest.Make("XRayAnimal", xray.transform);
        xrayAnimal.AddComponent<Animator>();
        Transform lights = HostTest.Make("BlinkingLights", texture).transform;
        HostTest.Make("BlinkingLights_Green_Open", lights);
        HostTest.Make("BlinkingLights_Red_Open", lights);
        Box("XRayButton", texture, new Vector3(1.2f, 0.8f, 0)).AddComponent<XRayButton>();
        GameObject board = Box("Board", texture, new Vector3(0, 0, 0.05f));
        board.GetComponent<BoxCollider>().size = new Vector3(3, 2, 0.01f);
        board.layer = LayerMask.NameToLayer("XRay");
        GameObject bonePos = Box("BonePos", texture, new Vector3(0.9f, -0.5f, 0));
        bonePos.GetComponent<BoxCollider>().isTrigger = true;
        Transform items = HostTest.Make("Items", texture).transform;
        GameObject item = Box("Item", items, new Vector3(-0.8f, 0, 0));
        item.AddComponent<Animator>();
        item.AddComponent<XRayTap>();
        GameObject curve = HostTest.Make("BoneCurve", items, new Vector3(0.2f, 0.3f, 0));
        curve.AddComponent<NcCurveAnimation>();
        Box("Bone", HostTest.Make("BoneMid", curve.transform).transform, Vector3.zero).AddComponent<Bone>();
        HostTest.Set(curve.GetComponentInChildren<Bone>(), "bonePos", bonePos);
        var task = xray.AddComponent<XRayTask>();
        HostTest.Set(task, "xRayAnimalAnimator", xrayAnimal.GetComponent<Animator>());
        HostTest.Set(task, "m_XRayCompleteReaction", completeReaction);
    }

    public static Animator AddXRayMachine()
    {
        Animator machine = null;
        Player.Build(() => machine = HostTest.Make("D27_XRayMachine", GameObject.Find("Office").transform).AddComponent<Animator>());
        return machine;
    }

    public static GameObject TrayButton
    {
        get { return ToolSelector.Instance.GetComponentInChildren<ButtonTap>(true).gameObject; }
    }

    public static void DragObject(Component what, Vector2 to)
    {
        Touch(ScreenOf(what.transform.position), TouchPhase.Began);
        DragTo(to);
        Release();
    }

    // ---- fleas ----

    /// <summary>Patient parts: "Fleas" (FleaTask) with child 0 "Group" of fleas; Disease_Idle plays FleaAnimation.</summary>
    public static void Fleas(GameObject patient, int count, string fleaSound)
    {
        GameObject fleas = HostTest.Make("Fleas", patient.transform, new Vector3(0, 1, -1));
        HostTest.Set(fleas.AddComponent<FleaTask>(), "m_FleaAudioEvent", fleaSound);
        GameObject group = HostTest.Make("Group", fleas.transform);
        for (int i = 0; i < count; i++)
        {
            GameObject flea = Box("Flea" + i, group.transform, new Vector3(-0.5f + i * 0.5f, 0, 0), 0.2f);
            HostTest.Make("Body", flea.transform);
            flea.AddComponent<FleaTap>();
        }
        patient.AddComponent<AnimalStateMachineAudio>();
        patient.GetComponent<Animator>().AddBehaviour("Disease_Idle", new FleaAnimation());
    }

    // ---- extra tools ----

    static void BindToHead(Component tool)
    {
        var bind = tool.gameObject.AddComponent<BindMesh>();
        HostTest.Set(bind, "bind", GameObject.Find("head_for_unity").transform);
        bind.working = false;
    }

    public static void FoodState(GameObject patient)
    {
        patient.GetComponent<Animator>().AddBehaviour("Food", new AnimalState_ExtraFood());
    }

    /// <summary>ExtraFood (beetle, fly) eaten delay s into the Food state; child 0 is the food.</summary>
    public static T ExtraFood<T>(string name, float delay) where T : ExtraFood
    {
        return AddTool<T>(name, f => HostTest.Set(f, "m_DelayEatTime", delay));
    }

    /// <summary>The thermometer; with fever it carries ThermometerFever.</summary>
    public static ExtraThermometer Thermometer(bool fever)
    {
        return AddTool<ExtraThermometer>("ExtraThermometer", t =>
        {
            t.fever = fever;
            if (fever) t.gameObject.AddComponent<ThermometerFever>();
            BindToHead(t);
            GameObject display = HostTest.Make("D08_Thermometer", t.transform);
            display.AddComponent<Animator>();
            Transform ctr = HostTest.Make("D08_Thermometer_CTR", HostTest.Make("D08_Thermometer", display.transform).transform).transform;
            HostTest.Make("OverlayHealty", ctr).SetActive(false);
            HostTest.Make("OverlaySick", ctr).SetActive(false);
        });
    }

    /// <summary>The farewell glass (ExtraWater): the water glass's parts (Scenes.Water).</summary>
    public static ExtraWater ExtraWater()
    {
        return AddTool<ExtraWater>("ExtraWater", Glass);
    }

    /// <summary>The tissue: "D12_Tissue" (its animator) holding "D12_Tissue_Box", which stays in the slot.</summary>
    public static ExtraTissue ExtraTissue()
    {
        return AddTool<ExtraTissue>("ExtraTissue", t => HostTest.Make("D12_Tissue_Box", HostTest.Make("D12_Tissue", t.transform).AddComponent<Animator>().transform));
    }

    /// <summary>The candy, its stages Whole, Bitten, Gone.</summary>
    public static ExtraCandy ExtraCandy()
    {
        return AddTool<ExtraCandy>("ExtraCandy", c => Stages(c, "Whole", "Bitten", "Gone"));
    }

    public static void Give(Component tool)
    {
        Pick(tool);
        DragTo(OverAnimal);
        Release();
    }

    /// <summary>Cures a Wound patient (cotton, plaster), then the last reaction (opens the tray's extra button).</summary>
    public static void CureWound(Cotton cotton, Plaster plaster)
    {
        Pick(cotton);
        DragTo(OverAnimal);
        Swipe(4);
        Release();
        AnimalAnimator.Play("Reaction1");
        Finish(AnimalAnimator, "Disease_Idle");
        Give(plaster);
        plaster.GetComponentInChildren<Animator>().Play("Action");
        AnimalAnimator.Play("Plaster");
        Player.Run(1.1f);
        AnimalAnimator.Play("Reaction2");
        Finish(AnimalAnimator, "HappyIdle");
    }

    /// <summary>Bandage done in one swipe.</summary>
    public static Bandage Bandage()
    {
        return AddTool<Bandage>("Bandage", b =>
        {
            HostTest.Set(b, "cure_Grp", HostTest.Make("Cure_Grp", b.transform));
            Animator action = HostTest.Make("Action", b.transform).AddComponent<Animator>();
            action.Play("Action");
            HostTest.Set(b, "actionAnimator", action);
            HostTest.Set(b, "actionTime", 1);
            GameObject mesh = HostTest.Make("Mesh", b.transform);
            HostTest.Set(mesh.AddComponent<MeshAnimationGo>(), "meshsGo", new[] { HostTest.Make("Mesh0", mesh.transform) });
        });
    }

    /// <summary>Cures a Bump patient (Scenes.CoolPack, Bandage), then the last reaction.</summary>
    public static void CureBump(CoolPack coolPack, Bandage bandage)
    {
        Give(coolPack);
        coolPack.GetComponentInChildren<Animator>().Play("Action");
        AnimalAnimator.Play("CoolPack");
        Player.Run(1.1f);
        AnimalAnimator.Play("Reaction1");
        Finish(AnimalAnimator, "Disease_Idle");
        Pick(bandage);
        DragTo(OverAnimal);
        Swipe(2);
        Release();
        Player.Run(1.1f);
        AnimalAnimator.Play("Reaction2");
        Finish(AnimalAnimator, "HappyIdle");
    }

    /// <summary>Cures a Cold patient (Scenes.Cold, Medicine fed three times, NoseSpray pushed three times), then the last reaction.</summary>
    public static void CureCold(Medicine medicine, NoseSpray spray)
    {
        Pick(medicine);
        DragTo(Over("Mouth"));
        Player.Run(0.1f);
        AnimalAnimator.Play("Medicine");
        for (int feed = 2; feed <= 3; feed++)
        {
            Finish(AnimalAnimator, "MedicineRepeat");
            Player.Step();
            Finish(AnimalAnimator, "Medicine");
        }
        Player.Run(1.05f);
        Release();
        AnimalAnimator.Play("Reaction1");
        Finish(AnimalAnimator, "Disease_Idle");
        Give(spray);
        AnimalAnimator.Play("EnterNoseSpray");
        Player.Step();
        for (int push = 1; push <= 3; push++)
        {
            Pick(spray);
            Release();
            AnimalAnimator.ResetTrigger("NoseSpray");
            AnimalAnimator.Play("NoseSpray");
            if (push < 3) Finish(AnimalAnimator, "EnterNoseSpray");
        }
        Player.Run(1f);
        AnimalAnimator.Play("Reaction2");
        Finish(AnimalAnimator, "HappyIdle");
    }

    // ---- wardrobe and glasses ----

    /// <summary>WardrobeTask and its back button (UIButton sprite "Done").</summary>
    public static Button WardrobeTask()
    {
        Button button = null;
        Player.Build(() =>
        {
            Transform canvas = GameObject.Find("Canvas_Office").transform;
            GameObject back = UI("Btn_BackToDoctorOffice", canvas);
            back.AddComponent<Image>();
            button = back.AddComponent<Button>();
            button.onClick.AddListener(canvas.GetComponent<UILoadLevel>().BackToDoctorOffice);
            HostTest.Set(back.AddComponent<UIButton>(), "newSprite", new Sprite { name = "Done" });
            HostTest.Make("WardrobeTask", GameObject.Find("Office").transform).AddComponent<WardrobeTask>();
        });
        return button;
    }

    /// <summary>Glasses of vision levels (0 High, 1 Medium, 2 Low) that GlassesSelector puts in the drawer
    /// (the tray's m_GlassesDrawer); eye chart materials High, Medium, Low.</summary>
    public static Glasses[] GlassesDrawer(params int[] levels)
    {
        var chart = new[] { new Material { name = "High" }, new Material { name = "Medium" }, new Material { name = "Low" } };
        Type level = typeof(Glasses).GetNestedType("VisionLevel", System.Reflection.BindingFlags.NonPublic);
        var pairs = new Glasses[levels.Length];
        for (int i = 0; i < levels.Length; i++)
        {
            int vision = levels[i];
            pairs[i] = AddTool<Glasses>("Glasses" + i, g =>
            {
                HostTest.Set(g, "visionLevel", Enum.ToObject(level, vision));
                HostTest.Set(g, "eysSightMat", chart);
                BindToHead(g);
            });
        }
        Player.Build(() =>
        {
            Transform glasses = GameObject.Find("Office/D21_Wardrobe_glasses").transform;
            GameObject drawer = HostTest.Make("D21_WardrobeDrawer_anim", glasses, new Vector3(-2, 0.6f, -5));
            Transform places = HostTest.Make("D21_Wardrobe_Glasses1_anim", drawer.transform).transform;
            for (int i = 0; i < pairs.Length; i++) HostTest.Make("Place" + i, places, new Vector3(0.8f * i, 0, 0));
            GameObject selector = HostTest.Make("GlassesSelector", glasses);
            foreach (Glasses g in pairs) g.transform.parent.SetParent(selector.transform, false);
            selector.AddComponent<GlassesSelector>();
            HostTest.Set(ToolSelector.Instance, "m_GlassesDrawer", drawer.AddComponent<Animator>());
        });
        return pairs;
    }

    /// <summary>"Office/D21_Wardrobe" (the tray's m_Wardrobe animator): scroll area "WardrobeSelector" (limits y 0.5..1.5, step 0.1) and boards
    /// Board0..2 at y 1 with two hats, a scarf, a sock (returned in that order).</summary>
    public static WardrobeTool[] Wardrobe()
    {
        var clothes = new WardrobeTool[] { AddTool<Hat>("Hat0", BindToHead), AddTool<Hat>("Hat1", BindToHead), AddTool<Scarf>("Scarf0", BindToHead), AddTool<Sock>("Sock0", BindToHead) };
        Player.Build(() =>
        {
            GameObject wardrobe = HostTest.Make("D21_Wardrobe", GameObject.Find("Office").transform, new Vector3(2, 1, -5));
            HostTest.Set(ToolSelector.Instance, "m_Wardrobe", wardrobe.AddComponent<Animator>());
            GameObject area = Box("WardrobeSelector", wardrobe.transform, new Vector3(0, 0, 0.3f));
            area.GetComponent<BoxCollider>().size = new Vector3(2.4f, 3, 0.1f);
            var limits = area.AddComponent<WardrobeSelector>();
            HostTest.Set(limits, "m_BoardUpLimit", 1.5f);
            HostTest.Set(limits, "m_BoardDownLimit", 0.5f);
            HostTest.Set(limits, "m_BoardMoveStep", 0.1f);
            area.AddComponent<WardrobeSwipeControl>();
            var boards = new Transform[3];
            for (int i = 0; i < 3; i++)
            {
                boards[i] = HostTest.Make("Board" + i, wardrobe.transform, new Vector3(-0.8f + 0.8f * i, 0, 0)).transform;
                boards[i].gameObject.AddComponent<BoardNewPos>();
            }
            int[] boardOf = { 0, 0, 1, 2 };
            for (int c = 0; c < clothes.Length; c++)
            {
                Transform slot = clothes[c].transform.parent;
                slot.SetParent(boards[boardOf[c]], false);
                slot.localPosition = new Vector3(0, 0.5f * slot.GetSiblingIndex() - 0.25f, 0);
            }
        });
        return clothes;
    }
}
