// Intro, menu, loading, credits, more apps, language and back key.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using ZalviRen;

public class MenuTests : HostTest
{
    public MenuTests()
    {
        // The game's statics outlive Player.Reset.
        IntroMenuMgr.PlayIntro = true;
        GameLoading.cangoback = false;
        GameLoading.EventLoading = null;
        UI_Dark_Obj.fadeout = false;
        UI_Dark_Obj.EventOnLight = null;
        UI_Dark_Obj.EventOnDrak = null;
        ManagerWaitingRoom.isShowAllAnimals = false;
        Application.platform = RuntimePlatform.Android;
        Application.persistentDataPath = Path.Combine(Here(), "MenuData");
        Object.DontDestroyOnLoad(new GameObject("_FabricManager", typeof(Fabric.FabricManager)));
        Scenes.Menu();
        SceneManager.AddScene("WaitingRoom", () => Make("WaitingRoom"));
    }

    static string Here([CallerFilePath] string path = "") { return Path.GetDirectoryName(path); }
    static bool Wide { get { return RR_ScreenState.GetScreenSize() == RR_ScreenState.EScreenSize._16to9; } }
    static string CameraName { get { return Wide ? "Camera 16:9" : "Camera 4:3"; } }
    static Transform Shot2(string path) { return IntroMenuMgr.Instance.transform.Find("Shot2/IntroAnimation_Shot2/" + path); }
    static GameObject Button(string name) { return GameObject.Find("Canvas_World").transform.Find(name).gameObject; }
    static UILoadLevel MenuButtons { get { return GameObject.Find("Canvas").GetComponent<UILoadLevel>(); } }
    static Transform Title { get { return GameObject.Find(Wide ? "TitlePos_16:9" : "TitlePos_4:3").transform.GetChild(0); } }
    static IReadOnlyList<string> Posted { get { return Fabric.EventManager.Instance.Posted; } }
    static string Active { get { return SceneManager.GetActiveScene().name; } }
    static Animator Spider { get { return Shot2("E05_SpiderCredits/E05_Spider@Credits_idle").GetComponent<Animator>(); } }

    static void AssertOn(string button, Transform point)
    {
        Assert.True(Button(button).activeSelf);
        Assert.True((Button(button).transform.position - point.position).magnitude < 1e-4f, button);
    }

    static void AssertMenu()
    {
        AssertOn("But_StartElevator", Shot2("C01_TreehouseElements/C01_TreeHouse_Switch"));
        AssertOn("But_StartFox", Shot2("C01_TreehouseElements/Elevator_Anim/C09_Intro_Shot02@ComeIn/E01_LittleFox_Rig:DeformationSystem/E01_LittleFox_Rig:Root_M/E01_LittleFox_Rig:Spine1_M/E01_LittleFox_Rig:chest_G"));
        Assert.True(Title.gameObject.activeSelf);
        Assert.True(Shot2("E05_SpiderCredits/E05_Spider@Credits_idle").gameObject.activeSelf);
        Assert.True(Spider.GetBool("Start"));
        Assert.False(IntroMenuMgr.PlayIntro);
    }

    [Fact]
    public void IntroPlaysShot1ThenShot2BuildsTheMenuAndTheNextVisitBuildsItAtOnce()
    {
        SceneManager.Load("IntroMenu");
        Transform shot1 = IntroMenuMgr.Instance.transform.Find("Shot1/IntroAnimation_Shot1");
        Assert.Equal("MainCamera", shot1.Find("C09_Intro_Camera_Shot01/" + CameraName).tag);
        Assert.False(Button("But_StartElevator").activeSelf);
        Assert.False(Button("But_StartFox").activeSelf);

        Player.Run(3.2f); // the screen fades in
        Animator intro = shot1.Find("C09_Intro_Animation").GetComponent<Animator>();
        Assert.Equal("Take 001", intro.CurrentStateName);
        Assert.Contains("PlaySound:intro", Posted);
        GameObject skip = GameObject.Find("Canvas").transform.Find("But_SkipIntro").gameObject;
        Assert.True(skip.activeSelf);

        Player.Run(1f); // Shot1 nears its end
        Assert.False(skip.activeSelf);
        intro.Play("End");
        Player.Step();
        Assert.Null(IntroMenuMgr.Instance.transform.Find("Shot1"));
        Assert.Equal(Shot2("C09_Intro_Cam_Shot02/orbitAnim/S09_Intro_Sh02/" + CameraName).GetComponent<Camera>(), Camera.main);
        Assert.Contains("PlaySound:atmo/outdoor", Posted);
        Assert.False(Button("But_StartElevator").activeSelf);

        Animator comeIn = Shot2("C01_TreehouseElements/Elevator_Anim/C09_Intro_Shot02@ComeIn").GetComponent<Animator>();
        comeIn.Play("ComeIn");
        comeIn.Play("Waiting");
        AssertMenu();

        SceneManager.LoadScene("IntroMenu");
        Player.Step();
        Assert.Null(IntroMenuMgr.Instance.transform.Find("Shot1/IntroAnimation_Shot1"));
        AssertMenu();
    }

    [Fact] // The skip button, while the intro plays
    public void SkipButtonLeavesShot1ForTheMenuAndKeepsTheFade()
    {
        SceneManager.Load("IntroMenu");
        Player.Run(3.5f);
        MenuButtons.ToSkipIntro();
        Player.Step();
        Assert.Null(IntroMenuMgr.Instance.transform.Find("Shot1"));
        Assert.False(GameObject.Find("Canvas").transform.Find("But_SkipIntro").gameObject.activeSelf);
        AssertMenu();
        Assert.Equal(IntroMenuMgr.Instance.transform.Find("CameraPos"), Camera.main.transform.parent);
        Assert.Equal(Camera.main.transform, UI_Dark_Obj.Instance.transform.parent);
        Assert.Equal("Waiting", Shot2("C01_TreehouseElements").GetComponent<Animator>().CurrentStateName);
    }

    [Fact]
    public void StartButtonRidesTheElevatorToTheWaitingRoomThroughLoading()
    {
        IntroMenuMgr.PlayIntro = false;
        SceneManager.Load("IntroMenu");
        Player.Step();
        Animator tree = Shot2("C01_TreehouseElements").GetComponent<Animator>();
        MenuButtons.ToWaitingRoom();
        Assert.Null(GameObject.Find("Canvas_World"));
        Assert.True(tree.GetBool("Start"));
        Assert.True(Shot2("C01_TreehouseElements/Elevator_Anim/C09_Intro_Shot02@ComeIn").GetComponent<Animator>().GetBool("Start"));
        Assert.True(ManagerWaitingRoom.isShowAllAnimals);

        tree.Play("ElevatorUp");
        tree.Play("Up");
        Player.Step();
        Assert.Equal("Loading", Active);
        var progress = new List<int>();
        GameLoading.EventLoading += progress.Add;
        Player.Run(0.5f);
        Animator sick = GameObject.Find("SickLoading").GetComponent<Animator>();
        Assert.Equal("SickLoading", sick.CurrentStateName);
        Assert.InRange(sick.GetCurrentAnimatorStateInfo(0).normalizedTime - progress.Last() / 100f, 0f, 0.02f);
        Assert.Equal(Wide ? 30f : 35f, Camera.main.fieldOfView);

        Player.Run(2f);
        Assert.Equal(Enumerable.Range(0, 101), progress);
        Assert.Equal("WaitingRoom", Active);
        Assert.True(GameLoading.cangoback);
    }

    [Fact]
    public void SpiderOpensTheCreditsWhichScrollAndWrapAndEscapeReturnsToTheMenu()
    {
        IntroMenuMgr.PlayIntro = false;
        SceneManager.Load("IntroMenu");
        Player.Step();
        Spider.Play("Waiting");
        AssertOn("But_Credits", Shot2("E05_SpiderCredits/E05_Spider@Credits_idle/CTR/SHIFT"));

        MenuButtons.ToCredits(); // the credits button
        UIAudio.Instance.Credits();
        Assert.True(Spider.GetBool("Action"));
        Assert.Contains("PlaySound:musicCredits", Posted);
        Assert.Contains("FadeOut:atmo/outdoor", Posted);
        Spider.Play("Touch");
        Spider.Play("Gone");
        Player.Run(1.3f);
        Assert.Equal("Credits", Active);

        var credits = (RectTransform)GameObject.Find("Canvas_Credits/Credits_UI_WithLabel").transform;
        float top = 0;
        for (int frame = 0; frame < 4000 && credits.anchoredPosition.y >= top; frame++)
        {
            top = credits.anchoredPosition.y;
            Player.Step();
        }
        Assert.True(top > 9000);
        Assert.True(credits.anchoredPosition.y < 100);

        Input.SetKeyDown(KeyCode.Escape);
        Player.Run(1.3f);
        Assert.Contains("PlaySound:UIclick", Posted);
        Assert.Contains("FadeOut:musicCredits", Posted);
        Assert.Equal("Loading", Active);
        Player.Run(2f);
        Assert.Equal("IntroMenu", Active);
    }

    [Fact]
    public void MoreAppsIconShowsThePromoImageAndOpeningItPausesTheMenu()
    {
        IntroMenuMgr.PlayIntro = false;
        SceneManager.Load("IntroMenu");
        Player.Step();
        Transform icon = Shot2("B02_MoreApps/Shake_anim/UpDown_anim/MoreApp_Icon");
        Texture promo = icon.GetComponent<Renderer>().sharedMaterial.mainTexture;
        Assert.Equal(120, promo.width);
        Assert.Equal(90, promo.height);
        Assert.False(Button("MoreGames").activeSelf);
        Player.Run(1f);
        AssertOn("MoreGames", icon);

        Canvas[] canvases = { GameObject.Find("Canvas").GetComponent<Canvas>(), GameObject.Find("Canvas_World").GetComponent<Canvas>() };
        MoreApp.Instance.Click();
        Assert.False(EasyTouch.GetEnabled());
        Assert.All(canvases, c => Assert.False(c.enabled));
        Assert.DoesNotContain("atmo/outdoor", Fabric.EventManager.Instance.Playing);
        WebPromoSDK.Instance.StartGameAudio();
        Assert.True(EasyTouch.GetEnabled());
        Assert.All(canvases, c => Assert.True(c.enabled));
        Assert.Contains("atmo/outdoor", Fabric.EventManager.Instance.Playing);
    }

    [Fact]
    public void FrenchDeviceGetsTheFrenchMoreAppsSignAndTitle()
    {
        IntroMenuMgr.PlayIntro = false;
        Application.systemLanguage = SystemLanguage.French;
        SceneManager.Load("IntroMenu");
        Transform signs = Shot2("B02_MoreApps/MoreApp_");
        Assert.True(signs.Find("MoreApp_fr").gameObject.activeSelf);
        Assert.False(signs.Find("MoreApp_en").gameObject.activeSelf);
        Assert.Equal("B01_Title_LittleFox_fr(Clone)", Title.name);
        Assert.True(Title.gameObject.activeSelf);
    }

    [Theory] // Chinese asks the Java side for the country; a language without art falls back to English
    [InlineData(SystemLanguage.Chinese, "TW", "zh-Hant")]
    [InlineData(SystemLanguage.Thai, "TH", "en")]
    public void LanguageRules(SystemLanguage language, string country, string shown)
    {
        IntroMenuMgr.PlayIntro = false;
        SceneManager.AddScene("Start", Scenes.AndroidStart);
        SceneManager.Load("Start");
        Player.Step();
        Application.systemLanguage = language;
        AndroidJavaSide.CountryISO = country;
        SceneManager.Load("IntroMenu");
        foreach (Transform sign in Shot2("B02_MoreApps/MoreApp_"))
            Assert.Equal(sign.name == "MoreApp_" + shown, sign.gameObject.activeSelf);
        Assert.Equal("B01_Title_LittleFox_" + shown + "(Clone)", Title.name);
    }

    [Fact]
    public void BackKeyOnTheMenuSendsTheAppToTheBackgroundOnceTheCreditsButtonShows()
    {
        IntroMenuMgr.PlayIntro = false;
        SceneManager.AddScene("Start", Scenes.AndroidStart);
        SceneManager.Load("Start");
        Player.Step();
        SceneManager.LoadScene("Loading");
        Player.Run(2f);
        Assert.Equal("IntroMenu", Active);

        Input.SetKeyDown(KeyCode.Escape);
        Player.Step();
        Assert.DoesNotContain("RRClass.GoBackground", AndroidJavaSide.Calls);
        Spider.Play("Waiting");
        Input.SetKeyDown(KeyCode.Escape);
        Player.Step();
        Assert.Contains("RRClass.GoBackground", AndroidJavaSide.Calls);
    }

    [Fact] // Level buttons
    public void LevelButtonFadesThenLoadsItsLevelThroughLoadingAndQuitQuits()
    {
        IntroMenuMgr.PlayIntro = false;
        SceneManager.Load("IntroMenu");
        LoadLevel play = Make("But_Play").AddComponent<LoadLevel>();
        play.loadLevelName = "WaitingRoom";
        Player.Run(3.5f);
        play.GameLoadLevel();
        Player.Run(0.5f);
        Assert.True(UI_Dark_Obj.Instance.GetComponent<Renderer>().material.GetColor("_TintColor").a > 0.2f);
        Make("But_Quit").AddComponent<LoadLevel>().QuitGame();
        Assert.True(Application.HasQuit);
        Assert.Equal("IntroMenu", Active);
        Player.Run(0.6f);
        Assert.Equal("Loading", Active);
        Assert.Equal("WaitingRoom", GameLoading.levelName);
    }
}
