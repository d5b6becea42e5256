// Doctor's office extras: X-ray, fleas, extra tools, wardrobe and glasses.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test builds its own office with Scenes.Office, adds the tools and state behaviours it
/// needs, calls Scenes.Arrive, then drives taps, drags and Player.Run time steps. Each step's
/// asserts read the state that step leaves behind.
/// </summary>
public class ExtrasTests : HostTest
{
    // The tray's X-ray button lowers the machine; a tapped item and a placed bone fill the X-ray slot;
    // done, the machine rises with XRayEnd; the spider with broken bones picks tools only after XRayEnd.
    [Fact]
    public void XRayFromTheTrayButtonToXRayEnd()
    {
        // The setup callback runs on the animal before Scenes.Arrive, so the broken-bones
        // component and the XRayEnd behaviour are in place when the visit starts.
        Scenes.Office("Spider_BrokenBones", false, spider =>
        {
            Scenes.XRayPicture(spider, true);
            spider.AddComponent<SpiderBrokenBones>();
            // Binding the behaviour to the state name "XRayEnd" is what lets
            // AnimalAnimator.Play("XRayEnd") below run it and free the tool picker.
            spider.GetComponent<Animator>().AddBehaviour("XRayEnd", new SpiderBrokenState_XRayEnd());
        });
        Animator machine = Scenes.AddXRayMachine();
        Scenes.Arrive();
        // Until the X-ray has finished, this patient cannot pick tools, so the same flag checked
        // at the end starts out false.
        Assert.False(ToolSelector.Instance.CanPickTool);
        GameObject button = Scenes.TrayButton;
        // The picture is the first child of the X-ray task. Triggers is looked up under the
        // animal, because the X-ray hides it while the machine is down.
        Transform picture = XRayTask.Instance.transform.GetChild(0), triggers = Scenes.Animal.transform.Find("Triggers");
        Transform slot = GameObject.Find("Canvas_Office/StatusBar/Slot0").transform;

        // The tap goes to the screen point of the tray button's world position. The lines below
        // check every effect of that single tap before any time passes.
        Scenes.Tap(Scenes.ScreenOf(button.transform.position));

        Assert.Equal("Down", machine.CurrentStateName);
        Assert.True(Scenes.AnimalAnimator.GetBool("XRayIdle"));
        Assert.True(AnimalManager.Instance.InXRay);
        Assert.False(button.GetComponent<Collider>().enabled);
        Assert.False(triggers.gameObject.activeSelf);
        Assert.Equal(100f, ((RectTransform)slot.Find("Items/XRay")).sizeDelta.x);
        Assert.Contains("PlaySound:xray/down", Scenes.Posted);
        // The picture stays hidden right after the tap and shows only after the 1.1 seconds run on
        // the next lines.
        Assert.False(picture.gameObject.activeSelf);
        Player.Run(1.1f);
        Assert.True(picture.gameObject.activeSelf);

        // Tapping the item is the first of two steps, so the green fill stands at half. The bone
        // placed below brings it to 1, the top of the 0..1 range Image keeps.
        Scenes.Tap(Scenes.ScreenOf(picture.Find("Items/Item").position));
        Image fill = slot.Find("GreenFill").GetComponent<Image>();
        Assert.Equal(0.5f, fill.fillAmount, 3);
        Bone bone = picture.GetComponentInChildren<Bone>();
        // The bone is dragged onto the screen point of BonePos. The sounds, parenting and lights
        // checked next all follow from that single drop.
        Scenes.DragObject(bone, Scenes.ScreenOf(picture.Find("BonePos").position));

        foreach (string sound in new[] { "greenLight", "icecreamPlop", "puzzle", "wellDone" })
            Assert.Contains("PlaySound:xray/" + sound, Scenes.Posted);
        // The placed bone ends up three levels under BonePos, so its great-grandparent is BonePos
        // itself.
        Assert.Same(picture.Find("BonePos"), bone.transform.parent.parent.parent);
        Assert.False(Scenes.Animal.CompareToTreatTool(ToolType.XRay));
        Assert.True(picture.Find("BlinkingLights/BlinkingLights_Green_Open").gameObject.activeSelf);
        Assert.False(picture.Find("BlinkingLights/BlinkingLights_Red_Open").gameObject.activeSelf);
        Assert.Equal(1f, fill.fillAmount, 3);
        Assert.False(button.activeSelf);

        // Another 1.1 seconds passes before the machine's Up state and the XRayEnd flag are
        // checked.
        Player.Run(1.1f);
        Assert.Equal("Up", machine.CurrentStateName);
        Assert.True(Scenes.AnimalAnimator.GetBool("XRayEnd"));
        Assert.False(Scenes.AnimalAnimator.GetBool("XRayIdle"));
        Assert.True(triggers.gameObject.activeSelf);
        // Setting XRayEnd alone does not free the picker: it stays false until the XRayEnd state
        // is played on the next lines.
        Assert.False(ToolSelector.Instance.CanPickTool);
        Scenes.AnimalAnimator.Play("XRayEnd");
        Assert.True(ToolSelector.Instance.CanPickTool);
    }

    // The button on the X-ray picture lifts the machine before the picture is done.
    [Fact]
    public void XRayButtonLiftsTheMachineEarly()
    {
        // Unlike the test above, the picture is built with false as its second argument, and no
        // XRayEnd behaviour is added.
        Scenes.Office("Bunny_StomachAche", false, bunny => Scenes.XRayPicture(bunny, false));
        Animator machine = Scenes.AddXRayMachine();
        Scenes.Arrive();
        GameObject button = Scenes.TrayButton;
        Scenes.Tap(Scenes.ScreenOf(button.transform.position));
        // 1.1 seconds lets the picture show, so the tap on its XRayButton below lands before the
        // bone is placed.
        Player.Run(1.1f);

        Scenes.Tap(Scenes.ScreenOf(XRayTask.Instance.transform.Find("XRayTexture/XRayButton").position));

        Assert.Equal("Up", machine.CurrentStateName);
        // Lifting early stops the machine's down sound, gives the tray button back its collider
        // and hides the picture again.
        Assert.Contains("StopSound:xray/down", Scenes.Posted);
        Assert.False(Scenes.AnimalAnimator.GetBool("XRayIdle"));
        Assert.True(button.GetComponent<Collider>().enabled);
        Assert.False(XRayTask.Instance.transform.GetChild(0).gameObject.activeSelf);
    }

    // The flea state lets the fleas be hit; each tap removes one with its sound; the last one gives FleaReaction.
    [Fact]
    public void TappedFleasVanishAndTheLastGivesFleaReaction()
    {
        // Two fleas are made, so the first tap below leaves one behind and only the second one is
        // the last.
        Scenes.Office("Fox_Flea", false, fox => Scenes.Fleas(fox, 2, "flea/loop"));
        Scenes.Arrive();
        FleaTap[] fleas = Object.FindObjectsOfType<FleaTap>();
        Transform first = fleas[0].transform;

        Scenes.Tap(Scenes.ScreenOf(first.position));

        // Assert.Single with an expected value demands exactly one explode sound, one for the one
        // flea tapped so far.
        Assert.Single(Scenes.Posted, "PlaySound:flea/explode");
        Assert.Equal(0, first.childCount);
        // A hit flea loses its children and its FleaTap component, so it cannot be tapped a second
        // time.
        Assert.Null(first.GetComponent<FleaTap>());
        Assert.False(Scenes.AnimalAnimator.GetBool("FleaReaction"));

        Scenes.Tap(Scenes.ScreenOf(fleas[1].transform.position));

        Assert.Equal(2, Scenes.Posted.Count(p => p == "PlaySound:flea/explode"));
        Assert.True(Scenes.AnimalAnimator.GetBool("FleaReaction"));
        // Removing the last flea stops the loop sound named in the setup and removes the Fleas
        // object.
        Assert.Contains("StopSound:flea/loop", Scenes.Posted);
        Assert.Null(GameObject.Find("Fleas"));
    }

    // The cured hedgehog's farewell beetle (ExtraFood): dropped, the farewell list empties and the goodbye
    // comes; the Food state eats it; at the clip's end the tool is back and ExtraToolComplete is set.
    [Fact]
    public void FarewellFoodIsEatenAndBringsTheGoodbye()
    {
        Scenes.Office("Hedgehog_Wound", false, Scenes.FoodState);
        Cotton cotton = Scenes.Cotton();
        Plaster plaster = Scenes.Plaster();
        // The 0.5 passed here is compared with the 2 in CompletedFoodCancelsItsPendingEat. At 0.6
        // seconds the beetle's model is hidden, and by 1.1 seconds in total its action is over.
        ExtraBeetle beetle = Scenes.ExtraFood<ExtraBeetle>("ExtraBeetle", 0.5f);
        Transform slot = beetle.transform.parent;
        Scenes.Arrive();
        // The wound is cured first, so the beetle is given as a farewell item. WaveGoodbye stays
        // false until it is handed over.
        Scenes.CureWound(cotton, plaster);
        Assert.False(Scenes.AnimalAnimator.GetBool("WaveGoodbye"));

        Scenes.Give(beetle);

        Assert.True(Scenes.AnimalAnimator.GetBool("Food"));
        Assert.False(Scenes.Animal.CompareToByebyeTool(ToolType.Beetle));
        Assert.True(Scenes.AnimalAnimator.GetBool("WaveGoodbye"));
        Scenes.AnimalAnimator.Play("Food");
        Player.Run(0.6f);
        Assert.False(beetle.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(beetle.isActioning);
        Player.Run(0.5f);
        Assert.False(beetle.isActioning);
        // When the action ends, the beetle returns to the slot recorded before arrival, and
        // ExtraToolComplete is set.
        Assert.Same(slot, beetle.transform.parent);
        Assert.True(Scenes.AnimalAnimator.GetBool("ExtraToolComplete"));
    }

    // The thermometer reads sick while the fever lasts, healthy once the last treatment is done.
    [Fact]
    public void ThermometerReadsSickUntilTheCureThenHealthy()
    {
        Scenes.Office("Hedgehog_Wound", false, p => p.GetComponent<Animator>().AddBehaviour("ThermometerIdle", new AnimalState_ThermometerIdle()));
        Cotton cotton = Scenes.Cotton();
        Plaster plaster = Scenes.Plaster();
        ExtraThermometer thermometer = Scenes.Thermometer(true);
        Animator display = thermometer.GetComponentInChildren<Animator>();
        GameObject sick = thermometer.transform.Find("D08_Thermometer/D08_Thermometer/D08_Thermometer_CTR/OverlaySick").gameObject;
        Scenes.Arrive();

        Scenes.Give(thermometer);
        // Playing ThermometerIdle is what takes the reading. Before the cure it must show Sick,
        // with the overlay and the bad sound.
        Scenes.AnimalAnimator.Play("ThermometerIdle");
        Assert.True(display.GetBool("Sick"));
        Assert.True(sick.activeSelf);
        Assert.Contains("PlaySound:thermo/bad", Scenes.Posted);
        Scenes.AnimalAnimator.Play("Thermometer");
        // After 1.1 seconds in the Thermometer state, the overlay is off and the thermometer is no
        // longer in use, so it can be given again after the cure.
        Player.Run(1.1f);
        Assert.False(sick.activeSelf);
        Assert.False(thermometer.isUse);

        // The same thermometer given after CureWound now reads Healthy, and Sick is cleared.
        Scenes.CureWound(cotton, plaster);
        Scenes.Give(thermometer);
        Scenes.AnimalAnimator.Play("ThermometerIdle");
        Assert.True(display.GetBool("Healthy"));
        Assert.False(display.GetBool("Sick"));
        Assert.Contains("PlaySound:thermo/good", Scenes.Posted);
    }

    // Food still waiting to be eaten when its clip completes is not eaten later (pending eat cancelled).
    [Fact]
    public void CompletedFoodCancelsItsPendingEat()
    {
        Scenes.Office("Hedgehog_Wound", false, Scenes.FoodState);
        ExtraBeetle beetle = Scenes.ExtraFood<ExtraBeetle>("ExtraBeetle", 2f);
        Scenes.Arrive();
        Scenes.Give(beetle);
        Scenes.AnimalAnimator.Play("Food");
        // IsInvoking shows the eat is scheduled under the name InvokeEatFood. Its 2-second delay
        // outlasts the 1.1 seconds run next, so the pending call must be cancelled rather than
        // fire.
        Assert.True(beetle.IsInvoking("InvokeEatFood"));

        Player.Run(1.1f);

        Assert.False(beetle.isActioning);
        Assert.False(beetle.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(beetle.IsInvoking("InvokeEatFood"));
    }

    // The glass (ExtraWater) pours in the Water state, its level falling, goes back empty and is
    // refilled at the clip's end; the tissue (ExtraTissue) wipes in the Tissue state, comes back and stays
    // an extra; the candy (ExtraCandy) is bitten once, leaves both lists, and is refused the second time.
    [Fact]
    public void WaterPoursTissueWipesAndCandyIsGivenOnce()
    {
        Scenes.Office("Spider_Cold", false, p => p.GetComponent<Animator>().AddBehaviour("Water", new AnimalState_ExtraWater()));
        ExtraWater water = Scenes.ExtraWater();
        Scenes.Arrive();
        Transform glassSlot = water.transform.parent, cut = water.transform.Find("CutPlane");
        Transform low = water.transform.Find("lowerL"), up = water.transform.Find("upperL");
        // Level is the cut plane's height as a fraction between the lowerL and upperL markers: 0
        // at lowerL, 1 at upperL, 0.5 halfway.
        System.Func<float> level = () => (cut.position.y - low.position.y) / (up.position.y - low.position.y);

        Scenes.Give(water);
        Assert.True(Scenes.AnimalAnimator.GetBool("Water"));
        Assert.False(Scenes.Animal.CompareToByebyeTool(ToolType.Water));
        Scenes.AnimalAnimator.Play("Water");
        Assert.True(water.GetComponent<WaterControl>().enabled);
        Player.Run(0.55f);
        // With precision 1 the level must round to 0.5, so anything from about 0.45 to 0.55
        // passes. After 0.93 seconds it must be 0, and at 1.03 seconds it is back to 1.
        Assert.Equal(0.5f, level(), 1);
        Player.Run(0.38f);
        Assert.Equal(0f, level(), 3);
        Assert.False(water.GetComponent<WaterControl>().enabled);
        Assert.Same(glassSlot, water.transform.parent);
        Player.Run(0.1f);
        Assert.Equal(1f, level(), 3);
        Assert.True(Scenes.AnimalAnimator.GetBool("ExtraToolComplete"));
        Assert.True(water.GetComponent<Collider>().enabled);

        // A second office is built in the same test for the tissue and the candy, so nothing from
        // the glass part carries over.
        Scenes.Office("Mole_Wound", false, p =>
        {
            var wipe = new AnimalState_Tissue();
            // The fields are set by their names as strings, so renaming m_BeforeHandBack or
            // m_BackTime would break this setup without a compile error.
            HostTest.Set(wipe, "m_BeforeHandBack", true);
            HostTest.Set(wipe, "m_BackTime", 0.5f);
            p.GetComponent<Animator>().AddBehaviour("Tissue", wipe);
        });
        ExtraTissue tissue = Scenes.ExtraTissue();
        ExtraCandy candy = Scenes.ExtraCandy();
        Scenes.Arrive();
        Transform tissueSlot = tissue.transform.parent, candySlot = candy.transform.parent;
        Animator hand = tissue.GetComponentInChildren<Animator>();

        Scenes.Give(tissue);
        Assert.True(Scenes.AnimalAnimator.GetBool("Tissue"));
        Scenes.AnimalAnimator.Play("Tissue");
        Assert.True(hand.GetBool("Action"));
        Assert.Contains("PlaySound:apply/tissue", Scenes.Posted);
        Player.Run(0.6f);
        // At 0.6 seconds the hand is in ReOut and the tissue is back in its slot but still
        // actioning. It finishes by 1.05 seconds.
        Assert.Equal("ReOut", hand.CurrentStateName);
        Assert.Same(tissueSlot, tissue.transform.parent);
        Assert.True(tissue.isActioning);
        Player.Run(0.45f);
        Assert.False(tissue.isActioning);
        Assert.True(Scenes.AnimalAnimator.GetBool("ExtraToolComplete"));
        // The tissue is still in the extra list after use, while the candy below leaves both the
        // extra and the farewell lists as soon as it is given.
        Assert.True(Scenes.Animal.CompareToExtraTool(ToolType.Tissue));
        // The animal is put back in Disease_Idle before the next Give, so the candy is offered
        // from the idle state.
        Scenes.AnimalAnimator.Play("Disease_Idle");

        Scenes.Give(candy);
        Assert.True(Scenes.AnimalAnimator.GetBool("Candy"));
        Assert.False(Scenes.Animal.CompareToExtraTool(ToolType.Candy));
        Assert.False(Scenes.Animal.CompareToByebyeTool(ToolType.Candy));
        Scenes.AnimalAnimator.Play("Candy");
        Player.Run(0.7f);
        // Exactly one candy sound by 0.7 seconds. The second Give below must not add another.
        Assert.Single(Scenes.Posted, "PlaySound:apply/candy");
        Assert.True(candy.transform.Find("Model/Bitten").gameObject.activeSelf);
        Player.Run(0.35f);
        Assert.False(candy.isActioning);
        Assert.True(candy.transform.Find("Model/Gone").gameObject.activeSelf);
        Assert.True(candy.GetComponent<Collider>().enabled);
        Scenes.AnimalAnimator.Play("Disease_Idle");

        // The second offer is refused: no Candy flag, the sound count stays at one, and the candy
        // stays in its slot.
        Scenes.Give(candy);
        Player.Run(1f);
        Assert.False(Scenes.AnimalAnimator.GetBool("Candy"));
        Assert.Single(Scenes.Posted, "PlaySound:apply/candy");
        Assert.Same(candySlot, candy.transform.parent);
    }

    // After the cure the tray's button opens the glasses drawer (camera zooms and turns, tools locked);
    // each pair sets the eye chart by its vision level, one pair worn at a time; the back button closes the
    // drawer and, the farewell list done, the goodbye comes.
    [Fact]
    public void GlassesDrawerAfterTheCureToTheBackButton()
    {
        Scenes.Office("Spider_Bump");
        CoolPack coolPack = Scenes.CoolPack();
        coolPack.gameObject.AddComponent<ToolScale>();
        Bandage bandage = Scenes.Bandage();
        Glasses[] glasses = Scenes.GlassesDrawer(2, 0);
        Button back = Scenes.WardrobeTask();
        Scenes.Arrive();
        Scenes.CureBump(coolPack, bandage);
        Assert.Equal(ToolSelector.ButtonType.Glasses, ToolSelector.Instance.ExtraButton);
        Animator drawer = GameObject.Find("D21_WardrobeDrawer_anim").GetComponent<Animator>();
        Transform lowPlace = glasses[0].transform.parent;
        // The first pair's place sits two levels under the drawer's transform, so opening the
        // drawer carries the glasses with it.
        Assert.Same(drawer.transform, lowPlace.parent.parent);

        Scenes.Tap(Scenes.ScreenOf(Scenes.TrayButton.transform.position));

        Assert.True(drawer.GetBool("Open"));
        Assert.True(back.gameObject.activeSelf);
        Assert.True(AnimalManager.Instance.InWardrobe);
        Assert.Contains("PlaySound:waredrobe/drawerOpen", Scenes.Posted);
        // While the drawer is open, other tools are locked: the cool pack's collider is off until
        // the back button is pressed.
        Assert.False(coolPack.GetComponent<Collider>().enabled);
        Player.Run(1.3f);
        // After 1.3 seconds the camera must stand at (0, 1, -7) with a yaw of 340 degrees, within
        // one decimal place.
        Assert.Equal(new Vector3(0, 1, -7), Camera.main.transform.position);
        Assert.Equal(340f, Camera.main.transform.eulerAngles.y, 1);

        Renderer chart = GameObject.Find("Office/D21_Wardrobe_glasses/D21_WardrobeEyeSightTest").GetComponent<Renderer>();
        Scenes.Give(glasses[0]);
        Assert.Equal("Low", chart.sharedMaterial.name);
        // The back button has no sprite after the first pair and shows Done only once both pairs
        // have been tried.
        Assert.Null(back.GetComponent<Image>().sprite);
        Scenes.Give(glasses[1]);
        Assert.Equal("High", chart.sharedMaterial.name);
        Assert.Equal("Done", back.GetComponent<Image>().sprite.name);
        // Wearing the second pair sends the first back to its place in the drawer, so only one
        // pair is worn at a time.
        Assert.Same(lowPlace, glasses[0].transform.parent);
        Assert.False(Scenes.AnimalAnimator.GetBool("WaveGoodbye"));

        // Invoke calls the listeners in the order they were added, over a copy of the list, so a
        // listener added during the call does not run until the next press.
        back.onClick.Invoke();

        Assert.False(drawer.GetBool("Open"));
        Assert.False(back.gameObject.activeSelf);
        Assert.False(AnimalManager.Instance.InWardrobe);
        Assert.True(Scenes.AnimalAnimator.GetBool("WaveGoodbye"));
        Assert.True(coolPack.GetComponent<Collider>().enabled);
    }

    // One hat worn at a time (the previous one goes back to its board); the cold spider wearing
    // hat, scarf and sock plays WardrobeHappy, whose exit drops a pending ExtraToolComplete.
    [Fact]
    public void OneHatAtATimeAndTheColdSpiderInAllThreeIsHappy()
    {
        Scenes.Office("Spider_Cold", false, spider =>
        {
            // HostTest.Make creates an OriginHat child under the spider and stores it in the field
            // named m_OriginHat. The first worn hat must hide it.
            HostTest.Set(spider.AddComponent<SpiderCold>(), "m_OriginHat", HostTest.Make("OriginHat", spider.transform));
            spider.GetComponent<Animator>().AddBehaviour("WardrobeHappy", new SpiderColdState_WardrobeHappy());
        });
        WardrobeTool[] clothes = Scenes.Wardrobe();
        Button back = Scenes.WardrobeTask();
        Scenes.Arrive();
        Hat first = (Hat)clothes[0], second = (Hat)clothes[1];
        Transform firstSlot = first.transform.parent;

        Scenes.Give(first);
        Assert.True(first.isWear);
        Assert.False(Scenes.Animal.transform.Find("OriginHat").gameObject.activeSelf);
        Scenes.Give(second);
        // One frame passes so the swap can settle before the first hat is checked back in its slot
        // with its collider on.
        Player.Step();

        Assert.True(second.isWear);
        Assert.False(first.isWear);
        Assert.Same(firstSlot, first.transform.parent);
        Assert.True(first.GetComponent<Collider>().enabled);
        // Each of the two worn hats plays one drop sound.
        Assert.Equal(2, Scenes.Posted.Count(p => p == "PlaySound:drop/hat"));

        Scenes.Give(clothes[2]);
        // WardrobeHappy is still false after clothes[2] and becomes true only once clothes[3] is
        // worn.
        Assert.False(Scenes.AnimalAnimator.GetBool("WardrobeHappy"));
        Scenes.Give(clothes[3]);
        Assert.True(Scenes.AnimalAnimator.GetBool("WardrobeHappy"));
        Assert.Equal("Done", back.GetComponent<Image>().sprite.name);
        Scenes.AnimalAnimator.Play("Sock");
        Player.Run(1.1f);
        Assert.True(Scenes.AnimalAnimator.GetBool("ExtraToolComplete"));
        // Playing WardrobeHappy and then moving on to HappyIdle runs its exit. That exit clears
        // the ExtraToolComplete set by the Sock state.
        Scenes.AnimalAnimator.Play("WardrobeHappy");
        Scenes.AnimalAnimator.Play("HappyIdle");
        Assert.False(Scenes.AnimalAnimator.GetBool("ExtraToolComplete"));
    }

    // After the cold spider's cure (its farewell list holds clothes) the tray's button opens the wardrobe
    // (its door sounds, not the drawer's); the back button closes it.
    [Fact]
    public void ClothesButtonAfterTheColdCureOpensTheWardrobe()
    {
        Scenes.Office("Spider_Cold", false, Scenes.Cold);
        Medicine medicine = Scenes.Medicine();
        NoseSpray spray = Scenes.NoseSpray();
        Scenes.Wardrobe();
        Button back = Scenes.WardrobeTask();
        Scenes.Arrive();
        Scenes.CureCold(medicine, spray);
        Assert.Equal(ToolSelector.ButtonType.Clothes, ToolSelector.Instance.ExtraButton);
        Animator wardrobe = GameObject.Find("Office/D21_Wardrobe").GetComponent<Animator>();

        Scenes.Tap(Scenes.ScreenOf(Scenes.TrayButton.transform.position));

        Assert.True(wardrobe.GetBool("Open"));
        Assert.True(AnimalManager.Instance.InWardrobe);
        Assert.True(Scenes.AnimalAnimator.GetBool("WardrobeIdle"));
        Assert.Contains("PlaySound:waredrobe/open", Scenes.Posted);
        // The drawer sounds are absent, which confirms the Clothes button opens the wardrobe, not
        // the glasses drawer.
        Assert.DoesNotContain("PlaySound:waredrobe/drawerOpen", Scenes.Posted);

        back.onClick.Invoke();

        Assert.False(wardrobe.GetBool("Open"));
        Assert.False(AnimalManager.Instance.InWardrobe);
        Assert.Contains("PlaySound:waredrobe/close", Scenes.Posted);
        Assert.DoesNotContain("PlaySound:waredrobe/drawerClose", Scenes.Posted);
    }

    // A vertical drag on the wardrobe's scroll area moves the board under the finger; past its limit
    // the board is pulled back step by step.
    [Fact]
    public void WardrobeBoardsScrollWithTheFingerWithinTheirLimits()
    {
        Scenes.Office("Spider_Cold");
        Scenes.Wardrobe();
        Scenes.Arrive();
        Transform hats = GameObject.Find("D21_Wardrobe/Board0").transform, scarves = GameObject.Find("D21_Wardrobe/Board1").transform;
        // The touch starts 1.2 units below the scarf board's centre. The up vector is the screen
        // distance of 0.3 world units upward.
        Vector2 start = Scenes.ScreenOf(scarves.position + new Vector3(0, -1.2f, 0));
        Vector2 up = Scenes.ScreenOf(scarves.position + new Vector3(0, -0.9f, 0)) - start;

        // A touch must begin before DragTo can move the board. Release then lets the board spring
        // back.
        Scenes.Touch(start, TouchPhase.Began);
        Scenes.DragTo(start + up);
        // The board follows the finger, standing at 1.3 after the first 0.3-unit drag.
        Assert.Equal(1.3f, scarves.position.y, 2);
        Scenes.DragTo(start + up * 4);
        Scenes.Release();
        Player.Run(0.5f);

        // Dragging four times as far goes past the limit. After release and 0.5 seconds the board
        // is pulled back into 1.4..1.5, while the hat board stays at 1.
        Assert.InRange(scarves.position.y, 1.4f, 1.5f);
        Assert.Equal(1f, hats.position.y, 3);
    }
}
