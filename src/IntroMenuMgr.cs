/*
 * Drives the intro menu scene in two phases: an animated first shot, then a second shot that holds
 * the menu. While PlayIntro is true, Awake builds Shot1 from Resources and the fade-in event
 * starts it. Once StopIntroShot1 clears the flag, every later load goes straight to the menu
 * through SkipIntroEnterMenu. StopIntroShot1 swaps Shot1 for Shot2 and sets shot2Camera, and both
 * the menu setup here and the one in IntroShot2ComeInEnd rely on that.
 */
using UnityEngine;
using System;
using HedgehogTeam.EasyTouch;

public class IntroMenuMgr : MonoBehaviour
{
    /// <summary>
    /// Static, so it keeps its value when this scene is loaded again; only StopIntroShot1 clears
    /// it.
    /// </summary>
    public static bool PlayIntro = true;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy; the state behaviours reach this scene's hierarchy
    /// through it.
    /// </summary>
    public static IntroMenuMgr Instance;
    private Transform shot2Camera;

    /// <summary>
    /// Does nothing when Canvas_World is missing. Otherwise it shows the credits button and places
    /// it on the credits spider's SHIFT bone, which lies under the Shot2 instance that
    /// StopIntroShot1 creates.
    /// </summary>
    public void SetCreditsButton()
    {
        GameObject obj = GameObject.Find("Canvas_World");
        if (obj != null)
        {
            RectTransform btn = obj.transform.Find("But_Credits") as RectTransform;
            Transform trans = Instance.transform.Find("Shot2/IntroAnimation_Shot2/E05_SpiderCredits/E05_Spider@Credits_idle/CTR/SHIFT");
            btn.gameObject.SetActive(true);
            btn.position = trans.position;
        }
    }

    // 跳过动画，直接进入菜单界面
    public void SkipIntroEnterMenu()
    {
        // Must run first, because it builds the Shot2 hierarchy and sets shot2Camera, and every
        // Find below and the camera move depend on these.
        StopIntroShot1();

        // Each world-space button is placed on a scene object's position: here the elevator
        // switch, next the fox's chest bone.
        RectTransform btn = GameObject.Find("Canvas_World").transform.Find("But_StartElevator") as RectTransform;
        Transform trans = transform.Find("Shot2/IntroAnimation_Shot2/C01_TreehouseElements/C01_TreeHouse_Switch");
        btn.gameObject.SetActive(true);
        btn.position = trans.position;

        btn = GameObject.Find("Canvas_World").transform.Find("But_StartFox") as RectTransform;
        trans = transform.Find("Shot2/IntroAnimation_Shot2/C01_TreehouseElements/Elevator_Anim/C09_Intro_Shot02@ComeIn/E01_LittleFox_Rig:DeformationSystem/E01_LittleFox_Rig:Root_M/E01_LittleFox_Rig:Spine1_M/E01_LittleFox_Rig:chest_G");
        btn.gameObject.SetActive(true);
        btn.position = trans.position;

        // Jumps these animators straight to "Waiting" instead of playing the come-in that
        // IntroShot2ComeInEnd follows with the same button and credits setup.
        transform.Find("Shot2/IntroAnimation_Shot2/C01_TreehouseElements").GetComponent<Animator>().Play("Waiting");
        transform.Find("Shot2/IntroAnimation_Shot2/C01_TreehouseElements/Elevator_Anim/C09_Intro_Shot02@ComeIn").GetComponent<Animator>().Play("Waiting");
        transform.Find("Shot2/IntroAnimation_Shot2/B02_MoreApps").GetComponent<Animator>().Play("Waiting");
        transform.Find("Shot2/IntroAnimation_Shot2/E05_SpiderCredits").transform.GetChild(0).gameObject.SetActive(true);
        transform.Find("Shot2/IntroAnimation_Shot2/E05_SpiderCredits/E05_Spider@Credits_idle").GetComponent<Animator>().SetTrigger("Start");
        IntroMenuAudio.PlayCreditsSpider();

        // Moves the camera to CameraPos at zero offset with a -90 degree yaw, instead of leaving
        // it on the animated orbit rig.
        shot2Camera.parent = transform.Find("CameraPos");
        shot2Camera.localPosition = Vector3.zero;
        shot2Camera.localEulerAngles = new Vector3(0, -90, 0);

        if (ZalviRen.RR_ScreenState.GetScreenSize() == ZalviRen.RR_ScreenState.EScreenSize._16to9)
        {
            GameObject.Find("TitlePos_16:9").transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            GameObject.Find("TitlePos_4:3").transform.GetChild(0).gameObject.SetActive(true);
        }
        GameObject go = new GameObject("AndroidSleepTimeout");
        go.AddComponent<AndroidSleepTimeout>();
    }

    //停止动画片第一段
    public void StopIntroShot1(bool isSkip = true)
    {
        // Runs before PlayIntro is cleared below, so only the first call in an app run moves the
        // fade object onto this transform.
        if (IntroMenuMgr.PlayIntro)
        {
            FindObjectOfType<UI_Dark_Obj>().ResetPosRos(transform);
        }
       IntroMenuMgr.PlayIntro = false;
        GameObject.Find("Canvas").transform.Find("But_SkipIntro").gameObject.SetActive(false);

        // Shot2 is loaded from Resources on demand and renamed, so that the fixed
        // "Shot2/IntroAnimation_Shot2/..." paths here and in the state behaviours find it without
        // the "(Clone)" suffix.
        GameObject shot2Go = Instantiate(Resources.Load("IntroMenu/IntroAnimation_Shot2")) as GameObject;
        shot2Go.transform.parent = transform.Find("Shot2");
        shot2Go.name = "IntroAnimation_Shot2";
        transform.Find("Shot2").gameObject.SetActive(true);
        transform.Find("Shot1").gameObject.SetActive(false);

        WebPromoSDK.Instance.InitImageObject(transform.Find("Shot2/IntroAnimation_Shot2/B02_MoreApps/Shake_anim/UpDown_anim/MoreApp_Icon").gameObject);
       
        // Destroys Shot1, then unloads unused assets and forces a garbage collection to release
        // memory before the menu runs.
        Destroy(transform.Find("Shot1").gameObject);
        Resources.UnloadUnusedAssets();

        System.GC.Collect();

        // Only the camera that matches the screen ratio stays active. It becomes shot2Camera, gets
        // the MainCamera tag so Camera.main finds it, and is registered with EasyTouch.
        if (ZalviRen.RR_ScreenState.GetScreenSize() == ZalviRen.RR_ScreenState.EScreenSize._16to9)
        {
            shot2Camera = transform.Find("Shot2/IntroAnimation_Shot2/C09_Intro_Cam_Shot02/orbitAnim/S09_Intro_Sh02/Camera 16:9");
            shot2Camera.gameObject.SetActive(true);
            transform.Find("Shot2/IntroAnimation_Shot2/C09_Intro_Cam_Shot02/orbitAnim/S09_Intro_Sh02/Camera 4:3").gameObject.SetActive(false);
        }
        else
        {
            shot2Camera = transform.Find("Shot2/IntroAnimation_Shot2/C09_Intro_Cam_Shot02/orbitAnim/S09_Intro_Sh02/Camera 4:3");
            shot2Camera.gameObject.SetActive(true);
            transform.Find("Shot2/IntroAnimation_Shot2/C09_Intro_Cam_Shot02/orbitAnim/S09_Intro_Sh02/Camera 16:9").gameObject.SetActive(false);
        }

        FindObjectOfType<UI_Dark_Obj>().ResetPosRos(shot2Camera);
        
        shot2Camera.tag = "MainCamera";
        EasyTouch.AddCamera(shot2Camera.GetComponent<Camera>(), false);

        LangConfig.Instance.SetMoreAppAndTitle(transform.Find("Shot2/IntroAnimation_Shot2/B02_MoreApps/MoreApp_"));
		MoreApp.Instance.SetMoreAppAnimator(transform.Find("Shot2/IntroAnimation_Shot2/B02_MoreApps").GetComponent<Animator>());
        IntroMenuAudio.PlayMenu();
    }


    /// <summary>
    /// Fade-in handler that starts both Shot1 animators from "Take 001" and shows the skip button,
    /// only on the intro pass.
    /// </summary>
    void EnterIntro()
    {
        if (IntroMenuMgr.PlayIntro)
        {
            GameObject.Find("Canvas").transform.Find("But_SkipIntro").gameObject.SetActive(true);
            transform.Find("Shot1/IntroAnimation_Shot1/C09_Intro_Animation").GetComponent<Animator>().Play("Take 001");
            transform.Find("Shot1/IntroAnimation_Shot1/C09_Intro_Camera_Shot01").GetComponent<Animator>().Play("Take 001");
            IntroMenuAudio.PlayIntro();
        }
    }


    /// <summary>
    /// Every fade-to-bright event calls EnterIntro while this is enabled; once PlayIntro is
    /// cleared, those calls do nothing.
    /// </summary>
    void OnEnable()
    {
        UI_Dark_Obj.EventOnLight += EnterIntro;
    }

    void OnDisable()
    {
        UI_Dark_Obj.EventOnLight -= EnterIntro;
    }
    void OnDestroy()
    {
        Instance = null;
    }

    void Awake()
    {
        Instance = this;

        // First pass: builds Shot1, hides Shot2, makes the camera for the screen ratio the
        // MainCamera and hides the menu buttons until Shot2 exists.
        if (IntroMenuMgr.PlayIntro)
        {
            GameObject shot1Go = Instantiate(Resources.Load("IntroMenu/IntroAnimation_Shot1")) as GameObject;
            shot1Go.transform.parent = transform.Find("Shot1");
            shot1Go.name = "IntroAnimation_Shot1";
            transform.Find("Shot2").gameObject.SetActive(false);
            if (ZalviRen.RR_ScreenState.GetScreenSize() == ZalviRen.RR_ScreenState.EScreenSize._16to9)
            {
                Transform camera = transform.Find("Shot1/IntroAnimation_Shot1/C09_Intro_Camera_Shot01/Camera 16:9");
                camera.gameObject.SetActive(true);
                camera.tag = "MainCamera";
                transform.Find("Shot1/IntroAnimation_Shot1/C09_Intro_Camera_Shot01/Camera 4:3").gameObject.SetActive(false);
            }
            else
            {
                Transform camera = transform.Find("Shot1/IntroAnimation_Shot1/C09_Intro_Camera_Shot01/Camera 4:3");
                camera.gameObject.SetActive(true);
                camera.tag = "MainCamera";
                transform.Find("Shot1/IntroAnimation_Shot1/C09_Intro_Camera_Shot01/Camera 16:9").gameObject.SetActive(false);
            }
            GameObject.Find("Canvas_World").transform.FindChild("But_StartElevator").gameObject.SetActive(false);
            GameObject.Find("Canvas_World").transform.FindChild("But_StartFox").gameObject.SetActive(false);
            GameObject.Find("Canvas_World").transform.FindChild("But_Credits").gameObject.SetActive(false);
            GameObject.Find("Canvas_World").transform.FindChild("MoreGames").gameObject.SetActive(false);
        }
        else
        { 
            // Later passes build the menu right away in Awake, before Start runs.
            SkipIntroEnterMenu();
        }
    }

    void Start()
    {
        if (IntroMenuMgr.PlayIntro)
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            Transform skipBtn = GameObject.Find("Canvas").transform.Find("But_SkipIntro");
            LangConfig.Instance.SetMultiLang(skipBtn);
            skipBtn.gameObject.SetActive(false);
            if (GameConfig.isIphone)
            {
                (skipBtn as RectTransform).localScale = Vector3.one;
            }
        }
        else
        {
			MoreApp.Instance.SetMoreAppAnimator(transform.Find("Shot2/IntroAnimation_Shot2/B02_MoreApps").GetComponent<Animator>());
        }

        // Runs on both paths, so after SkipIntroEnterMenu the credits and MoreGames buttons stay
        // hidden until something such as SetCreditsButton shows them again.
        GameObject.Find("Canvas_World").transform.FindChild("But_Credits").gameObject.SetActive(false);
        GameObject.Find("Canvas_World").transform.FindChild("MoreGames").gameObject.SetActive(false);
    }

}
