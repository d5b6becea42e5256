// Test scene parts for the office's extras: the X-ray machine and its picture (XRayTask), fleas, the
// extra tools, the glasses drawer and the wardrobe. Built on Scenes.Office (tests/Scenes.Office.cs).
using System;
using UnityEngine;
using UnityEngine.UI;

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

    /// <summary>"Office/D21_Wardrobe": scroll area "WardrobeSelector" (limits y 0.5..1.5, step 0.1) and boards
    /// Board0..2 at y 1 with two hats, a scarf, a sock (returned in that order).</summary>
    public static WardrobeTool[] Wardrobe()
    {
        var clothes = new WardrobeTool[] { AddTool<Hat>("Hat0", BindToHead), AddTool<Hat>("Hat1", BindToHead), AddTool<Scarf>("Scarf0", BindToHead), AddTool<Sock>("Sock0", BindToHead) };
        Player.Build(() =>
        {
            GameObject wardrobe = HostTest.Make("D21_Wardrobe", GameObject.Find("Office").transform, new Vector3(2, 1, -5));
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
