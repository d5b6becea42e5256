// Test scenes for the menu: IntroMenu, Loading and Credits, the intro shot prefabs and the titles
// ("IntroMenu/IntroAnimation_Shot1", "IntroMenu/IntroAnimation_Shot2", "Title/B01_Title_LittleFox_<lang>").
// No animator controller exists: the tests play the states named here (IntroShot1End on "Take 001",
// IntroShot2ComeInEnd on "ComeIn", IntroShot2TreeHouseElevatorUp on "ElevatorUp", CreditsWaitingEnter on
// the spider's "Waiting", CreditsTouchExit on its "Touch").
using UnityEngine;
using UnityEngine.SceneManagement;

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
