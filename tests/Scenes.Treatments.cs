// Test scene parts for the treatment tools (J20-J22): tools for the office tray (Scenes.AddTool) with the
// inspector values and parts their scripts read, and the patient parts they work on (Scenes.Office's patient).
using UnityEngine;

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
        return AddTool<Water>("Water", w =>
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
        });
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
    /// whose animator plays its "Wrap" clip slice by slice; the tool's stage meshes.</summary>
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
