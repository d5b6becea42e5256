// Test scene: the DoctorOffice. The office objects the scripts find by name, the patient prefab that
// LoadAnimalPrefab loads from Resources, tools added to the tray, and the player's part: the states the
// patient's, bubble's and tray's animator controllers would play, and one finger's touches.
using System;
using System.Collections.Generic;
using System.Linq;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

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
