// Test scenes for the waiting room and the ending: WaitingRoom, the "Prefab/AnimalRoot" prefab (patients Bunny,
// Owl and Spider, each form's controller named "WaitingRoom_<office prefab>"), EndingScene and the developer page
// F01_DummyPage. No animator controller exists: the camera's intro states "Move169"/"Move43" carry
// WaitingRoomCameraState_Normal, its ending states "AnimalNullMove169"/"AnimalNullMove43" WaitingRoomCameraState_Ending;
// the ending elevator's "Ending" state carries EndingElevatorState_Ending and its "EndingEnd" state EndingAnimationEnd.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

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
        Object.DontDestroyOnLoad(new GameObject("_FabricManager", typeof(Fabric.FabricManager)));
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
