// Doctor's office treatments (drag-and-drop, swipe, tap): tools picked, dropped, held, swiped
// and tapped on the patient by touches, the patient's clips played as its controller would.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TreatmentTests : HostTest, IDisposable
{
    readonly List<TreatTool> m_Completed = new List<TreatTool>();

    public TreatmentTests() { AnimalBase.EventOnTreatToolComplete += OnCompleted; }

    public new void Dispose()
    {
        AnimalBase.EventOnTreatToolComplete -= OnCompleted;
        base.Dispose();
    }

    void OnCompleted(TreatTool tool) { m_Completed.Add(tool); }

    static int Count(string post) { return Scenes.Posted.Count(p => p == "PlaySound:" + post); }

    static Transform Slot(int i) { return GameObject.Find("Canvas_Office/StatusBar").transform.Find("Slot" + i); }

    // A completed tool: off the treatment list, the n-th reaction, completion raised once, its slot ticked,
    // one success/small per completion so far, success/big once the list is empty.
    void AssertCompleted(TreatTool tool, int reaction, int slot)
    {
        Assert.False(Scenes.Animal.CompareToTreatTool(tool.type));
        Assert.True(Anim.GetBool("Reaction" + reaction));
        Assert.Equal(1, m_Completed.Count(t => t == tool));
        Assert.True(Shown(Slot(slot), "Check"));
        Assert.Equal(m_Completed.Count, Count("success/small"));
        Assert.Equal(Scenes.Animal.CompleteTreatTool() ? 1 : 0, Count("success/big"));
    }

    // The water's level: where its cut plane stands between the low and high markers (0..1).
    static float Level(Water water)
    {
        Func<string, float> y = n => water.transform.Find(n).position.y;
        float low = Mathf.Min(y("lowerL"), y("lowerR"));
        return (y("CutPlane") - low) / (Mathf.Min(y("upperL"), y("upperR")) - low);
    }

    static Animator Anim { get { return Scenes.AnimalAnimator; } }

    static float Fill(int slot) { return Slot(slot).Find("GreenFill").GetComponent<Image>().fillAmount; }

    static bool Shown(Component c, string path) { return c.transform.Find(path).gameObject.activeSelf; }

    static Transform Part(string path) { return Scenes.Animal.transform.Find(path); }

    // The reaction clip plays to its end and the patient idles again.
    static void React(int reaction)
    {
        Anim.Play("Reaction" + reaction);
        Scenes.Finish(Anim, "Disease_Idle");
    }

    // The carrot dropped on the bunny is eaten; the glass held 2 s on it is drunk, its water falling.
    [Fact]
    public void DroppedCarrotIsEatenAndHeldWaterIsDrunk()
    {
        Scenes.Office("Bunny_StomachAche");
        Carrot carrot = Scenes.Carrot();
        Water water = Scenes.Water();
        Scenes.Arrive();

        Scenes.Pick(carrot);
        Scenes.DragTo(Scenes.OverAnimal);
        Scenes.Release();
        Assert.True(Anim.GetBool("Food"));
        Anim.Play("Food");
        Player.Run(0.5f);
        Assert.Equal(0.5f, Fill(1), 1);
        Assert.Empty(m_Completed);
        Scenes.Finish(Anim, "Food");
        Player.Step();
        AssertCompleted(carrot, 1, 1);
        Assert.False(carrot.transform.GetChild(0).gameObject.activeSelf);
        React(1);
        Assert.Contains("PlaySound:appleBite/bunny", Scenes.Posted);

        Scenes.Pick(water);
        Scenes.DragTo(Scenes.OverAnimal);
        Player.Run(1.5f);
        Assert.False(water.isActioning);
        Player.Run(0.6f);
        Assert.True(water.isActioning);
        Scenes.Release();
        Anim.Play("Water");
        Player.Run(0.55f);
        Assert.Equal(0.5f, Level(water), 1);
        Assert.DoesNotContain(water, m_Completed);
        Scenes.Finish(Anim, "Water");
        Player.Step();
        AssertCompleted(water, 2, 2);
        Assert.Equal(0f, Level(water), 3);
    }

    // The cool pack pressed on the sunburnt bunny runs its effects and cools the skin; the balm
    // swiped over each burnt part fades it away and, the last tool, completes once (it was reported twice).
    [Fact]
    public void CoolPackCoolsAndBalmFadesTheSunburnCompletingOnce()
    {
        Scenes.Office("Bunny_Sunburn", patient: Scenes.Sunburn);
        CoolPack pack = Scenes.CoolPack();
        SunburnBalm balm = Scenes.SunburnBalm();
        Scenes.Arrive();
        Material head = GameObject.Find("Head_obj").GetComponent<Renderer>().material;
        Animator press = pack.GetComponentInChildren<Animator>();

        Scenes.Pick(pack);
        Scenes.DragTo(Scenes.OverAnimal);
        Scenes.Release();
        Assert.True(press.GetBool("Action"));
        press.Play("Action");
        Anim.Play("CoolPack");
        Player.Run(0.85f);
        Assert.True(GameObject.Find("Frost").GetComponent<Animator>().GetBool("Action"));
        Assert.Null(GameObject.Find("Wrapper"));
        Assert.Equal("Cooled", GameObject.Find("Body").GetComponent<Renderer>().material.mainTexture.name);
        Assert.Empty(m_Completed);
        Player.Run(0.2f);
        AssertCompleted(pack, 1, 0);
        Assert.Equal(0.7f, head.GetColor("_MaskMultiply").g, 3);
        React(1);

        Scenes.Pick(balm);
        Scenes.DragTo(Scenes.Over("Sunburn/SunburnHead"));
        Player.Run(0.2f);
        Assert.Null(GameObject.Find("SunburnHead"));
        Assert.Equal(0f, head.GetColor("_MaskMultiply").g, 3);
        Assert.DoesNotContain(balm, m_Completed);
        Scenes.DragTo(Scenes.Over("Sunburn/SunburnBody"));
        Player.Run(0.2f);
        Assert.Null(GameObject.Find("SunburnBody"));
        AssertCompleted(balm, 2, 1);
        Assert.Equal(AnimalState.Cure, Scenes.Animal.state);
    }

    // The medicine fed three times at the fox's mouth (eat, repeat), then the nose spray placed on the
    // nose and tapped three times; each feed or spray adds a third, the spray (last) completes once.
    [Fact]
    public void MedicineFedThreeTimesAndNoseSprayTappedThreeTimes()
    {
        Scenes.Office("Fox_Cold", patient: Scenes.Cold);
        Medicine medicine = Scenes.Medicine();
        NoseSpray spray = Scenes.NoseSpray();
        Scenes.Arrive();
        
        Scenes.Pick(medicine);
        Scenes.DragTo(Scenes.Over("Mouth"));
        Player.Run(0.1f);
        Assert.True(Anim.GetBool("Medicine"));
        Assert.Equal(1, Count("apply/medicine"));
        Anim.Play("Medicine");
        Player.Run(0.5f);
        Assert.Equal(0.5f / 3, Fill(0), 1);
        for (int feed = 2; feed <= 3; feed++)
        {
            Scenes.Finish(Anim, "MedicineRepeat");
            Player.Step();
            Assert.True(Anim.GetBool("Repeat"));
            Scenes.Finish(Anim, "Medicine");
            Player.Run(0.5f);
            Assert.Equal((feed - 0.5f) / 3, Fill(0), 1);
        }
        Assert.Empty(m_Completed);
        Player.Run(0.55f);
        AssertCompleted(medicine, 1, 0);
        Scenes.Release();
        React(1);

        Scenes.Pick(spray);
        Scenes.DragTo(Scenes.OverAnimal);
        Scenes.Release();
        Assert.True(Anim.GetBool("EnterNoseSpray"));
        Anim.Play("EnterNoseSpray");
        Player.Step();
        Assert.Equal(GameObject.Find("Nose").transform.position, spray.transform.position);
        for (int push = 1; push <= 3; push++)
        {
            Scenes.Pick(spray);
            Scenes.Release();
            Assert.True(Anim.GetBool("NoseSpray"));
            Assert.Equal(push, Count("nosesprayPush"));
            Assert.DoesNotContain(spray, m_Completed);
            Anim.ResetTrigger("NoseSpray");
            Anim.Play("NoseSpray");
            if (push < 3) Scenes.Finish(Anim, "EnterNoseSpray");
        }
        Player.Step();
        AssertCompleted(spray, 2, 1);
        Player.Run(1f);
        Assert.Equal(1f, Fill(1), 3);
        Assert.False(spray.isUse);
    }

    // The tweezers dropped on each sting pull it (its clips: Pulling, End); only the last pull
    // completes them. Each onion swipe over a cyst shrinks it a quarter and sinks its sting; the eighth
    // (two cysts) completes the onion, the last tool.
    [Fact]
    public void TweezersPullEachStingAndOnionShrinksEachCyst()
    {
        Scenes.Office("Fox_Sting", patient: Scenes.Stings);
        Tweezers tweezers = Scenes.Tweezers();
        Onion onion = Scenes.Onion();
        Scenes.Arrive();

        for (int i = 1; i <= 2; i++)
        {
            Transform unit = Part("Cyst" + i);
            Scenes.Pick(tweezers);
            Scenes.DragTo(Scenes.Over("Cyst" + i) + new Vector2(0, 40));
            Scenes.Release();
            Animator sting = unit.GetComponent<Animator>();
            Assert.True(sting.GetBool("PullOut"));
            Assert.True(unit.GetComponent<Beesting>().TreatComplete);
            Assert.Equal(i / 2f, Fill(0), 3);
            sting.Play("Pulling");
            Assert.Equal(i, Count("apply/tweezer"));
            Scenes.Finish(sting, "End");
            Assert.DoesNotContain(tweezers, m_Completed);
            Scenes.Finish(sting, "Out");
            Assert.False(Shown(unit, "Sting_ForUnity"));
            Assert.False(Shown(unit, "Hint"));
                Assert.Equal(i == 1, Anim.GetBool("PullReactionComplete"));
            Player.Run(0.3f);
        }
        AssertCompleted(tweezers, 1, 0);
        React(1);

        Transform cyst1 = Part("Cyst1/Cyst_ForUnity");
        Transform sting1 = Part("Cyst1/Sting_ForUnity");
        Scenes.Pick(onion);
        Scenes.DragTo(Scenes.Over("Cyst1"));
        Assert.Equal(1f, cyst1.localScale.y);
        float across = Scenes.Over("Cyst2").x - Scenes.Over("Cyst1").x;
        Scenes.Swipe(1, across);
        Assert.Equal(0.75f, cyst1.localScale.y, 3);
        Assert.Equal(0.75f * 0.4f, sting1.localPosition.y, 3);
        Scenes.Swipe(7, -across);
        Assert.Equal(8, Count("apply/onion"));
        foreach (string c in new[] { "Cyst1", "Cyst2" })
        {
            Transform cyst = Part(c + "/Cyst_ForUnity");
            Assert.Equal(0f, cyst.localScale.y);
            Assert.False(cyst.GetComponent<Renderer>().enabled);
            Assert.False(cyst.GetComponent<Collider>().enabled);
        }
        AssertCompleted(onion, 2, 1);
    }

    // Each comb swipe through a flea spot takes one of its two lives (a spot with none left loses its
    // TriggerLife); the fourth completes the comb. The shampoo over a spot foams it and takes its collider;
    // two of three spots (completePer 0.8) complete it, the last tool.
    [Fact]
    public void CombTakesFleaLivesAndShampooFoamsMostSpots()
    {
        Scenes.Office("Fox_Flea", patient: Scenes.FleaSpots);
        Comb comb = Scenes.Comb();
        FleaShampoo shampoo = Scenes.FleaShampoo();
        Scenes.Arrive();
        Transform fleas = Part("Fleas");
        EllipsoidParticleEmitter dust = comb.GetComponentInChildren<EllipsoidParticleEmitter>();

        Scenes.Pick(comb);
        Scenes.DragTo(Scenes.Over("Fleas/Flea1"));
        float across = Scenes.Over("Fleas/Flea2").x - Scenes.Over("Fleas/Flea1").x;
        Scenes.Swipe(1, across);
        Assert.Equal(1, fleas.Find("Flea1").GetComponent<TriggerLife>().life);
        Assert.True(dust.emit);
        Scenes.Swipe(2, -across);
        Assert.Null(fleas.Find("Flea1").GetComponent<TriggerLife>());
        Assert.Equal(1, fleas.Find("Flea2").GetComponent<TriggerLife>().life);
        Assert.DoesNotContain(comb, m_Completed);
        Scenes.Swipe(1, -across);
        Assert.Empty(fleas.GetComponentsInChildren<TriggerLife>());
        Assert.False(dust.emit);
        AssertCompleted(comb, 1, 0);
        Scenes.Release();
        React(1);

        Scenes.Pick(shampoo);
        Scenes.DragTo(Scenes.Over("Spots/Spot1"));
        Player.Run(0.1f);
        Transform spot1 = Part("Spots/Spot1");
        Assert.True(Shown(spot1, "Foam"));
        Assert.Null(spot1.GetComponent<Collider>());
        Assert.Equal(0.5f, Fill(1), 3);
        Assert.DoesNotContain(shampoo, m_Completed);
        Scenes.DragTo(Scenes.Over("Spots/Spot2"));
        Player.Run(0.1f);
        Assert.True(Shown(Scenes.Animal, "Spots/Spot2/Foam"));
        Assert.False(Shown(Scenes.Animal, "Spots/Spot3/Foam"));
        AssertCompleted(shampoo, 2, 1);
    }

    // The apple dropped on the fox is bitten (the eating clip's event shows the next stage) and, eaten,
    // turns into an ExtraApple (extra food) back in its slot.
    [Fact]
    public void DroppedAppleIsEatenAndBecomesAnExtraApple()
    {
        Scenes.Office("Fox_StomachAche");
        Apple apple = Scenes.Apple();
        Scenes.Arrive();
        GameObject go = apple.gameObject;

        Scenes.Pick(apple);
        Scenes.DragTo(Scenes.OverAnimal);
        Scenes.Release();
        Assert.True(Anim.GetBool("Food"));
        Assert.False(go.GetComponent<Collider>().enabled);
        Anim.Play("Food");
        Player.Run(0.5f);
        Scenes.Animal.gameObject.SendMessage("EatFruitsTimes");
        Assert.True(Shown(go.transform, "Model/Bitten"));
        Assert.False(Shown(go.transform, "Model/Whole"));
        Scenes.Finish(Anim, "Food");
        Player.Step();

        AssertCompleted(apple, 1, 1);
        Assert.Null(go.GetComponent<Apple>());
        ExtraApple extra = go.GetComponent<ExtraApple>();
        Assert.Equal("ExtraFood", extra.toolName);
        Assert.True(go.GetComponent<Collider>().enabled);
        Assert.Equal(Vector3.zero, go.transform.localPosition);
        Assert.Equal("Slot_Apple", go.transform.parent.name);
    }

    // Each bandage swipe lets the wrap clip play one third further and stops it there; the third
    // swipe lets it play out, which completes the bandage; its one-stage knot shows only then. BandageMeshAnim instead steps its meshes and
    // completes on its last swipe.
    [Fact]
    public void BandageSwipesUnlockTheWrapClipOrStepTheMeshes()
    {
        Scenes.Office("Charlotte_Bump");
        Bandage bandage = Scenes.WrapBandage();
        Scenes.Arrive();
        Animator wrap = Part("CureBandage").GetComponent<Animator>();

        Scenes.Pick(bandage);
        Scenes.DragTo(Scenes.OverAnimal);
        Assert.False(wrap.gameObject.activeSelf);
        Scenes.Swipe(1);
        Assert.True(wrap.gameObject.activeSelf);
        Player.Run(1f);
        Assert.Equal(1 / 3f, wrap.GetCurrentAnimatorStateInfo(0).normalizedTime, 1);
        Assert.Equal(0f, wrap.speed);
        Assert.True(Shown(bandage, "Model/Half"));
        Assert.False(Shown(bandage, "Knot/Tied"));
        Scenes.Swipe(2, -300);
        Scenes.Release();
        Assert.DoesNotContain(bandage, m_Completed);
        Player.Run(1f);
        AssertCompleted(bandage, 1, 0);
        Assert.True(Shown(bandage, "Knot/Tied"));

        Player.Reset();
        m_Completed.Clear();
        Scenes.Office("Mole_Bump");
        BandageMeshAnim meshes = Scenes.BandageMeshAnim();
        Scenes.Arrive();
        Scenes.Pick(meshes);
        Scenes.DragTo(Scenes.OverAnimal);
        Transform stages = Part("BandageWrap");
        Scenes.Swipe(1);
        Assert.True(Shown(stages, "Wrap1"));
        Assert.False(Shown(stages, "Wrap0"));
        Assert.True(Shown(meshes, "Model/Half"));
        Assert.DoesNotContain(meshes, m_Completed);
        Scenes.Swipe(2, -300);
        Assert.True(Shown(stages, "Wrap3"));
        Assert.True(Shown(meshes, "Model/Empty"));
        AssertCompleted(meshes, 1, 1);
    }
}
