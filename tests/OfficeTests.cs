// Doctor's office: arrival, picking tools, status bar, hints, cure, goodbye, leaving early.
using System;
using System.Linq;
using MMT;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Every test loads the DoctorOffice through Scenes.Office, drives frames with Player and a single
/// finger with the Scenes touch helpers, then checks scene objects by the names OfficeObjects gives
/// them. Tests that build a second office call Player.Reset first, so nothing from the first office
/// carries over.
/// </summary>
public class OfficeTests : HostTest
{
    // The patient arrives; the show's exit opens the bubble; the movie's end brings the tray down; parts follow their "_vis" drivers.
    [Fact]
    public void PatientArrivesWatchesTheBubbleMovieAndTheTrayComesDown()
    {
        // Stale values are seeded before loading; the asserts right after the load expect the
        // office to have cleared both of them.
        EatNoseSpray.Count = 2;
        TreatTool.TouchTable["Left0TouchUp"] = null;
        // The lambda runs on the prefab before it is stored. It adds a part "Tears" and its driver
        // "Tears_vis" at local y 1, which carries SetVisByVisObj.
        Scenes.Office("Bunny_Wound", patient: p =>
        {
            HostTest.Make("Tears", p.transform);
            HostTest.Make("Tears_vis", p.transform, Vector3.up).AddComponent<SetVisByVisObj>();
        });
        Assert.Equal(0, EatNoseSpray.Count);
        Assert.Empty(TreatTool.TouchTable);
        // The tool is added after Office and before the first frame, as AddTool requires. EndShow
        // then runs that first frame and plays the show clip to its end.
        Cotton cotton = Scenes.Cotton();
        Scenes.EndShow();

        // The "(Clone)" suffix shows the patient was instantiated from the prefab that
        // Scenes.Office stored in Resources under its own name.
        Assert.Equal("Bunny_Wound(Clone)", Scenes.Animal.name);
        Assert.Contains("PlaySound:bubble/rabbitWound", Scenes.Posted);
        GameObject bubble = GameObject.Find("Office/Bubble");
        Assert.Equal("Open", bubble.GetComponent<Animator>().CurrentStateName);
        Assert.True(bubble.GetComponent<MobileMovieTexture>().IsPlaying);
        Assert.True(bubble.transform.Find("Movie").gameObject.activeSelf);
        // While the movie plays, the skip area takes taps through its collider but is not drawn.
        // The back button, tool picking and the cotton's collider all stay off.
        Assert.True(GameObject.Find("SkipMovie").GetComponent<Collider>().enabled);
        Assert.False(GameObject.Find("SkipMovie").GetComponent<Renderer>().enabled);
        Assert.False(GameObject.Find("Canvas_Office").transform.Find("Btn_BackToWaitingRoom").gameObject.activeSelf);
        Assert.False(ToolSelector.Instance.CanPickTool);
        Assert.False(cotton.GetComponent<Collider>().enabled);

        // EndMovie steps up to 1200 frames until no PlayMovie is left. It then finishes the tray's
        // Down clip into Idle and runs one more second.
        Scenes.EndMovie();

        Assert.Null(GameObject.Find("Office/Bubble"));
        Assert.Null(GameObject.Find("SkipMovie"));
        Assert.Contains("PlaySound:toolselector/down", Scenes.Posted);
        Assert.True(ToolSelector.Instance.CanPickTool);
        Assert.False(HintListener.Instance.isStop);
        Assert.True(cotton.GetComponent<Collider>().enabled);
        // (0, 1, -10) is where OfficeObjects puts CameraLocation2, so the camera has reached it by
        // the end of EndMovie.
        Assert.Equal(new Vector3(0, 1, -10), Camera.main.transform.position);
        Assert.True(GameObject.Find("Canvas_Office/StatusIndicator").GetComponent<Animator>().GetBool("Action"));
        Assert.True(GameObject.Find("Canvas_Office/Btn_BackToWaitingRoom").activeSelf);

        // A part shows while its "_vis" driver is above 0.5.
        Transform tears = Scenes.Animal.transform.Find("Tears"), driver = Scenes.Animal.transform.Find("Tears_vis");
        // The driver at local y 0 is below the 0.5 threshold, so after a frame Tears hides while
        // the driver itself stays active. Moving it back to y 1 shows Tears again.
        driver.localPosition = Vector3.zero;
        Player.Step();
        Assert.False(tears.gameObject.activeSelf);
        Assert.True(driver.gameObject.activeSelf);
        driver.localPosition = Vector3.up;
        Player.Step();
        Assert.True(tears.gameObject.activeSelf);
    }

    // Every animal-disease pair gives its treatment (in order), extra and farewell tools, status bar and bubble.
    [Fact]
    public void EveryPatientGetsTheListsOfItsDisease()
    {
        // Each row holds five '|' fields: prefab name, treatment tools in their required order,
        // extra tools, farewell tools, and bubble sound. An empty farewell field, as in
        // "Bunny_StomachAche", means CompleteByebyeTool must already be true. Fields are not
        // trimmed, so the trailing space on Charlotte's bubble names is part of the expected name.
        string[] table =
        {
            "Bunny_StomachAche|XRay,Carrot,Water|Thermometer,Tissue||rabbitStomach",
            "Bunny_Sunburn|CoolPack,SunburnBalm|Glasses,Thermometer,Tissue,Water|Glasses,Water|rabbitSun",
            "Bunny_Wound|Cotton,Plaster|Carrot,Thermometer,Tissue|Carrot|rabbitWound",
            "Charlotte_Bump|Bandage,CoolPack|Apple,Glasses,Thermometer,Tissue|Apple,Glasses|batBump ",
            "Charlotte_Cold|Medicine,NoseSpray|Apple,Hat,Scarf,Thermometer,Tissue|Apple,Hat,Scarf|batRain ",
            "Charlotte_WholeinWing|Cotton,Needle|Apple,Thermometer,Tissue|Apple|batWing ",
            "Fox_Cold|Medicine,NoseSpray|Hat,Scarf,Thermometer,Tissue,Water|Hat,Scarf,Water|foxCold",
            "Fox_Flea|Comb,FleaShampoo|Apple,Thermometer,Tissue|Apple|foxFlea",
            "Fox_StomachAche|XRay,Apple,Water|Apple,Thermometer,Tissue||foxStomach",
            "Fox_Sting|Tweezers,Onion|Snail,Thermometer,Tissue|Snail|foxSting",
            "Hedgehog_Sting|Tweezers,Onion|Beetle,Thermometer,Tissue|Beetle|hedgehogSting",
            "Hedgehog_Flea|Comb,FleaShampoo|Beetle,Thermometer,Tissue|Beetle|hedgehogFlea",
            "Hedgehog_Wound|Cotton,Plaster|Beetle,Thermometer,Tissue|Beetle|hedgehogWound",
            "Mole_Bump|CoolPack,Bandage|Tissue,Thermometer,Candy,Glasses|Glasses,Candy|moleBump",
            "Mole_Sunburn|CoolPack,SunburnBalm|Water,Tissue,Thermometer,Glasses|Water,Glasses|moleSunburn",
            "Mole_Wound|Cotton,Plaster|Candy,Tissue,Thermometer|Candy|moleWound",
            "Owl_BrokenBones|XRay,Bandage,Medicine|Snail,Thermometer,Tissue|Snail|owlBroken",
            "Owl_Flea|Comb,FleaShampoo|Snail,Thermometer,Tissue|Snail|owlFlea",
            "Owl_HoleWing|Cotton,Needle|Snail,Thermometer,Tissue|Snail|owlWing",
            "Spider_Cold|Medicine,NoseSpray|Hat,Scarf,Sock,Thermometer,Tissue,Water|Hat,Scarf,Sock,Water|spiderCold",
            "Spider_BrokenBones|XRay,Bandage,Medicine|Fly,Thermometer,Tissue|Fly|spiderBroken",
            "Spider_Bump|CoolPack,Bandage|Tissue,Thermometer,Glasses|Glasses|spiderBump",
        };
        // Split keeps the empty field between "||", so every row yields five fields and row[3] can
        // be an empty string.
        foreach (string[] row in table.Select(r => r.Split('|')))
        {
            // Each row gets a fresh player and a fresh office, so lists and status bar state from
            // the previous patient cannot leak in.
            Player.Reset();
            Scenes.Office(row[0]);
            // One frame lets the office scripts wake and fill the patient's lists and the status
            // bar before they are read.
            Player.Step();
            AnimalBase animal = Scenes.Animal;
            ToolType[] treat = Tools(row[1]), extra = Tools(row[2]), byebye = Tools(row[3]);
            // Order matters here: index i must return the i-th tool of the row, not just a tool
            // from the list.
            for (int i = 0; i < treat.Length; i++) Assert.Equal(treat[i], animal.GetTreatToolType(i));
            // Every ToolType except the NUM_TOOL count is checked against all three lists. A tool
            // that is missing or listed when it should not be fails, and the message names the
            // patient, the list and the tool.
            foreach (ToolType t in Enum.GetValues(typeof(ToolType)).Cast<ToolType>().Where(t => t != ToolType.NUM_TOOL))
            {
                Assert.True(treat.Contains(t) == animal.CompareToTreatTool(t), row[0] + " treat " + t);
                Assert.True(extra.Contains(t) == animal.CompareToExtraTool(t), row[0] + " extra " + t);
                Assert.True(byebye.Contains(t) == animal.CompareToByebyeTool(t), row[0] + " farewell " + t);
            }
            // For example, "Bunny_Wound" has farewell "Carrot", so this expects false;
            // "Fox_StomachAche" has none, so it expects true.
            Assert.Equal(byebye.Length == 0, animal.CompleteByebyeTool());
            Assert.Equal("bubble/" + row[4], OfficeAudioManager.Instance.bubbleName);
            // OfficeObjects builds three slots. Slot i is shown only for i below the treatment
            // count, so for "Bunny_Wound" (two tools) Slot0 and Slot1 show and Slot2 hides.
            for (int i = 0; i < 3; i++)
            {
                Transform slot = GameObject.Find("Canvas_Office/StatusBar").transform.GetChild(i);
                Assert.Equal(i < treat.Length, slot.gameObject.activeSelf);
                if (i >= treat.Length) continue;
                // Each slot has an image for every ToolType name plus "MedicineBat".
                // Charlotte_Cold's medicine slot must use "MedicineBat" rather than "Medicine".
                string item = row[0] == "Charlotte_Cold" && treat[i] == ToolType.Medicine ? "MedicineBat" : treat[i].ToString();
                // Exactly one active image per slot: the expected tool's and no other.
                Assert.Equal(new[] { item }, slot.Find("Items").Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
            }
            // The check covers every line logged so far. A single log containing that text fails
            // the row.
            Assert.DoesNotContain(Debug.Lines, l => l.Contains("command format is wrong"));
        }
    }

    /// <summary>
    /// Turns a comma list of ToolType names into an array. An empty string gives an empty array
    /// because of RemoveEmptyEntries, and an unknown name makes Enum.Parse throw, which fails the
    /// test.
    /// </summary>
    static ToolType[] Tools(string list)
    {
        return list.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(s => (ToolType)Enum.Parse(typeof(ToolType), s)).ToArray();
    }

    // A tap on the skip area ends the movie early; Sunburn gets the sunglasses; an X-ray patient gets the X-ray button.
    [Fact]
    public void SkipTapEndsTheMovieAndTheOfficeFitsThePatient()
    {
        Scenes.Office("Bunny_Wound");
        Scenes.EndShow();
        MobileMovieTexture movie = UnityEngine.Object.FindObjectOfType<MobileMovieTexture>();
        // Tap is a Began touch on the skip area followed by Release, which adds an Ended touch and
        // an extra frame.
        Scenes.Tap(Scenes.ScreenOf(GameObject.Find("SkipMovie").transform.position));
        Assert.False(movie.IsPlaying);
        Assert.Equal("Close", movie.GetComponent<Animator>().CurrentStateName);
        Assert.Contains("PlaySound:bubble/disappears", Scenes.Posted);
        // After 1.1 s the skip area is gone and the tray has reached its Down state without
        // EndMovie's help.
        Player.Run(1.1f);
        Assert.Null(GameObject.Find("SkipMovie"));
        Assert.Equal("Down", Scenes.Tray.CurrentStateName);

        Player.Reset();
        Scenes.Office("Bunny_Sunburn");
        Player.Step();
        // DoctorOffice's sunGlassMat is named "SunGlasses"; a Sunburn patient gets it on the
        // eye-sight test board after one frame.
        Assert.Equal("SunGlasses", GameObject.Find("Office/D21_Wardrobe_glasses/D21_WardrobeEyeSightTest").GetComponent<Renderer>().sharedMaterial.name);

        Player.Reset();
        Scenes.Office("Bunny_StomachAche");
        Scenes.Arrive();
        // "Bunny_StomachAche" starts with XRay, and after arrival that patient gets the tray's
        // X-ray button enabled.
        Assert.True(GameObject.Find("D41_NewToolSelector_Button").GetComponent<Collider>().enabled);
    }

    // A touch on a tool picks it; it follows the finger, the animal looks at it; released in the air it flies back.
    [Fact]
    public void PickedToolFollowsTheFingerAndFliesBackWhenReleasedInTheAir()
    {
        Scenes.Office("Bunny_Wound");
        Cotton cotton = Scenes.Cotton();
        Scenes.Arrive();
        // The tray slot is remembered so the fly-back can be checked against it.
        Transform slot = cotton.transform.parent;

        Scenes.Pick(cotton);
        // The finger ends 300 pixels above the point over the patient's trigger, so the release
        // happens in the air.
        Scenes.DragTo(Scenes.OverAnimal + new Vector2(0, 300));

        Assert.Same(cotton, TreatTool.CurrentTool);
        // While held, the tool is reparented under the animal instead of its tray slot.
        Assert.Same(Scenes.Animal.transform, cotton.transform.parent);
        Assert.Equal(AnimalState.FollowWorry, Scenes.Animal.state);
        Assert.True(Scenes.AnimalAnimator.GetBool("FollowWorry"));
        Assert.Contains("PlaySound:pick/cotton", Scenes.Posted);
        // The head bone has turned away from identity, showing the look-at follows the tool.
        Assert.NotEqual(Quaternion.identity, GameObject.Find("head_for_unity").transform.rotation);

        Scenes.Release();
        // Half a second is enough for the tool to fly back to local zero in its slot.
        Player.Run(0.5f);

        Assert.Same(slot, cotton.transform.parent);
        Assert.Equal(Vector3.zero, cotton.transform.localPosition);
        Assert.False(cotton.isUse);
        Assert.Null(TreatTool.CurrentTool);
        Assert.Equal(AnimalState.Idel, Scenes.Animal.state);

        // A patient with one eyeball group and no head bone, its tap plane set to follow the head: the eye still looks.
        Player.Reset();
        Scenes.Office("Bunny_Wound", patient: p =>
        {
            // With R_eyeball_grp and head_for_unity removed and m_UpdatePlane set, the look-at
            // must still rotate the remaining L_eyeball.
            UnityEngine.Object.DestroyImmediate(p.transform.Find("R_eyeball_grp").gameObject);
            UnityEngine.Object.DestroyImmediate(p.transform.Find("head_for_unity").gameObject);
            HostTest.Set(p.GetComponent<AnimalLookAt>(), "m_UpdatePlane", true);
        });
        cotton = Scenes.Cotton();
        Scenes.Arrive();
        Scenes.Pick(cotton);
        Scenes.DragTo(Scenes.OverAnimal + new Vector2(0, 300));
        Assert.Same(cotton, TreatTool.CurrentTool);
        Assert.NotEqual(Quaternion.identity, GameObject.Find("L_eyeball").transform.rotation);
    }

    // A wrong tool dropped on the animal is refused; held 0.5 s the animal denies it; no pick while picking is banned.
    [Fact]
    public void WrongToolIsRefusedOrDeniedAndBannedPicksDoNothing()
    {
        Scenes.Office("Bunny_Wound");
        // The prop looks like Medicine, which is why its pick plays "pick/medicine".
        UselessTool prop = Scenes.Useless(ToolType.Medicine);
        Cotton cotton = Scenes.Cotton();
        Scenes.Arrive();

        Scenes.Pick(prop);
        Scenes.DragTo(Scenes.OverAnimal);
        Assert.Contains("PlaySound:pick/medicine", Scenes.Posted);
        // Dropped over the animal straight away: the animal stays Idle and does not deny it, and
        // the prop flies back within 0.5 s.
        Scenes.Release();
        Assert.Equal(AnimalState.Idel, Scenes.Animal.state);
        Assert.True(Scenes.AnimalAnimator.GetBool("Idle"));
        Assert.False(Scenes.AnimalAnimator.GetBool("DenyTool"));
        Player.Run(0.5f);
        Assert.Equal(Vector3.zero, prop.transform.localPosition);
        Assert.False(prop.isUse);

        Scenes.Pick(prop);
        // The finger stays on the prop for 0.6 s without moving, past the 0.5 s hold, so the
        // animal switches to Deny.
        Player.Run(0.6f);
        Assert.True(Scenes.AnimalAnimator.GetBool("DenyTool"));
        Assert.Equal(AnimalState.Deny, Scenes.Animal.state);
        Scenes.Release();
        Player.Run(0.5f);

        // The Cotton state is played with a BanTool behaviour on it. Touching and dragging the
        // cotton then neither picks nor moves it.
        Scenes.AnimalAnimator.AddBehaviour("Cotton", new BanTool());
        Scenes.AnimalAnimator.Play("Cotton");
        Scenes.Pick(cotton);
        Scenes.DragTo(Scenes.OverAnimal);
        Assert.False(cotton.isUse);
        Assert.Null(TreatTool.CurrentTool);
        Assert.Equal(Vector3.zero, cotton.transform.localPosition);
    }

    // One slot per treatment tool, filled by progress and ticked on completion; a tap on a slot highlights its tool.
    [Fact]
    public void StatusBarFillsTicksAndHighlightsTheTappedTool()
    {
        Scenes.Office("Bunny_Wound");
        Cotton cotton = Scenes.Cotton();
        Plaster plaster = Scenes.Plaster();
        Scenes.Arrive();
        Transform bar = GameObject.Find("Canvas_Office/StatusBar").transform;
        Image fill = bar.Find("Slot0/GreenFill").GetComponent<Image>();
        Assert.Equal(0f, fill.fillAmount);
        // "Bunny_Wound" has two treatment tools, so the third slot stays hidden.
        Assert.False(bar.Find("Slot2").gameObject.activeSelf);

        Scenes.Pick(cotton);
        Scenes.DragTo(Scenes.OverAnimal);
        float before = fill.fillAmount;
        // One stroke fills part of Slot0 but does not tick it.
        Scenes.Swipe(1);
        Assert.True(fill.fillAmount > before && fill.fillAmount < 1f);
        Assert.False(bar.Find("Slot0/Check").gameObject.activeSelf);
        // With four strokes in all, as CureWound also uses, the fill reaches 1 to three decimals
        // and Slot0 is ticked. Slot1 stays unticked.
        Scenes.Swipe(3);
        Assert.Equal(1f, fill.fillAmount, 3);
        Assert.True(bar.Find("Slot0/Check").gameObject.activeSelf);
        Assert.False(bar.Find("Slot1/Check").gameObject.activeSelf);
        Scenes.Release();

        // The item's onClick is invoked directly rather than tapped. The highlight, which starts
        // under "Office", is expected under the plaster's slot with its Action bool set.
        bar.Find("Slot1/Items/Plaster").GetComponent<Button>().onClick.Invoke();
        Transform highlight = plaster.transform.parent.Find("ToolHighlight");
        Assert.NotNull(highlight);
        Assert.True(highlight.GetComponent<Animator>().GetBool("Action"));
        Assert.False(HintListener.Instance.isMoveToolPos);
    }

    // 6 s idle shows the next tool's hint and highlights it; a tool held 4 s shows its own hint.
    [Fact]
    public void IdleAndHeldToolHints()
    {
        Scenes.Office("Bunny_Wound");
        Cotton cotton = Scenes.Cotton();
        Scenes.Arrive();
        Transform hints = HintListener.Instance.transform;
        // Nothing shows at 3 s. By 7 s, past the 6 s idle threshold, the ToolSelector hint and the
        // cotton's highlight are on.
        Player.Run(3f);
        Assert.False(hints.Find("ToolSelector").gameObject.activeSelf);
        Player.Run(4f);
        Assert.True(hints.Find("ToolSelector").gameObject.activeSelf);
        Transform highlight = cotton.transform.parent.Find("ToolHighlight");
        Assert.True(highlight.GetComponent<Animator>().GetBool("Action"));

        // Picking the tool clears both the idle hint and the highlight.
        Scenes.Pick(cotton);
        Assert.False(hints.Find("ToolSelector").gameObject.activeSelf);
        Assert.False(highlight.GetComponent<Animator>().GetBool("Action"));
        // The tool's own hint is still off at 3.5 s of holding and on at 4.5 s.
        Player.Run(3.5f);
        Assert.False(hints.Find("Cotton").gameObject.activeSelf);
        Player.Run(1f);
        Assert.True(hints.Find("Cotton").gameObject.activeSelf);
    }

    // The X-ray patient's idle hint points at the tray button; the nose spray left on the nose gets its tap hint after 8 s.
    [Fact]
    public void XRayAndNoseSprayTapHints()
    {
        Scenes.Office("Bunny_StomachAche");
        Scenes.Arrive();
        // For an X-ray patient, 6.5 s of idle turns on the tray-button hint.
        Player.Run(6.5f);
        Assert.True(HintListener.Instance.transform.Find("ToolSelectorButton").gameObject.activeSelf);

        Player.Reset();
        Scenes.Office("Fox_Cold");
        // The spray gets an animator on its model and a BindMesh to head_for_unity before it
        // wakes.
        NoseSpray spray = Scenes.AddTool<NoseSpray>("NoseSpray", s =>
        {
            s.transform.GetChild(0).gameObject.AddComponent<Animator>();
            HostTest.Set(s.gameObject.AddComponent<BindMesh>(), "bind", GameObject.Find("head_for_unity").transform);
        });
        Scenes.Arrive();
        Scenes.Pick(spray);
        Scenes.DragTo(Scenes.OverAnimal);
        Scenes.Release();
        // Released over the patient, the spray stays in its action on the patient rather than
        // flying back.
        Assert.True(spray.isActioning);
        Transform tapHint = HintListener.Instance.transform.Find("NoseSpray_Tap");
        // The tap hint is still off at 7.5 s and on at 8.5 s, so the threshold lies between them.
        Player.Run(7.5f);
        Assert.False(tapHint.gameObject.activeSelf);
        Player.Run(1f);
        Assert.True(tapHint.gameObject.activeSelf);
    }

    // The farewell carrot dropped and eaten; the animal waves goodbye to the end of its clip.
    static void Farewell(ExtraCarrot carrot)
    {
        Scenes.Pick(carrot);
        Scenes.DragTo(Scenes.OverAnimal);
        // The cured patient follows the held carrot happily.
        Assert.Equal(AnimalState.FollowHappy, Scenes.Animal.state);
        Scenes.Release();
        // No controller exists, so the Food state is played by hand. Finish then waits for its
        // clip to end before switching to WaveGoodbye.
        Scenes.AnimalAnimator.Play("Food");
        Scenes.Finish(Scenes.AnimalAnimator, "WaveGoodbye");
    }

    // The last treatment cures the patient (count, progress saved, back button done); the farewell carrot brings the goodbye and the waiting room.
    [Fact]
    public void CuredPatientSavesProgressWavesGoodbyeAndReturnsToTheWaitingRoom()
    {
        Scenes.Office("Bunny_Wound");
        Cotton cotton = Scenes.Cotton();
        Plaster plaster = Scenes.Plaster();
        ExtraCarrot carrot = Scenes.ExtraCarrot();
        Scenes.Arrive();

        Scenes.CureWound(cotton, plaster);

        Assert.True(Scenes.Animal.CompleteTreatTool());
        Assert.Equal(AnimalState.Cure, Scenes.Animal.state);
        Assert.True(Scenes.AnimalAnimator.GetBool("HappyIdle"));
        // Scenes.Office starts with 7 patients left, so a cure takes the count down by one to 6.
        Assert.Equal(6, ManagerWaitingRoom.CurrentAnimalNum);
        // Both keys are named after the animal part of the prefab name and are set to 1.
        Assert.Equal(1, PlayerPrefs.GetInt("Bunny"));
        Assert.Equal(1, PlayerPrefs.GetInt("LastBunny"));
        Assert.Contains("PlaySound:success/big", Scenes.Posted);
        // The back button's sprite changes to the "Done" sprite that OfficeObjects gives its
        // UIButtonSet.
        Assert.Equal("Done", GameObject.Find("Canvas_Office/Btn_BackToWaitingRoom").GetComponent<Image>().sprite.name);

        Farewell(carrot);

        Assert.True(AnimalHappy.Instance.AlreadyHappy);
        Assert.True(Scenes.AnimalAnimator.GetBool("WaveGoodbye"));
        Assert.False(carrot.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(ToolSelector.Instance.CanPickTool);
        // After 1.1 s the hint listener and the office canvas are gone. After another 1.3 s the
        // waiting room is the last scene loaded, and the count is still 6.
        Player.Run(1.1f);
        Assert.Null(HintListener.Instance);
        Assert.Null(GameObject.Find("Canvas_Office"));
        Player.Run(1.3f);
        Assert.Equal("WaitingRoom", SceneManager.Loaded.Last());
        Assert.Equal(6, ManagerWaitingRoom.CurrentAnimalNum);
    }

    // Opened from the developer page nothing is saved and the goodbye returns to the page; the stung hedgehog's bee waves.
    [Fact]
    public void DeveloperPageCureSavesNothingAndHedgehogBeeWaves()
    {
        Scenes.Office("Bunny_Wound", true);
        Cotton cotton = Scenes.Cotton();
        Plaster plaster = Scenes.Plaster();
        ExtraCarrot carrot = Scenes.ExtraCarrot();
        Scenes.Arrive();
        Scenes.CureWound(cotton, plaster);
        Farewell(carrot);
        // 2.5 s covers both waits that the normal goodbye needs.
        Player.Run(2.5f);
        Assert.False(PlayerPrefs.HasKey("Bunny"));
        Assert.False(PlayerPrefs.HasKey("LastBunny"));
        Assert.Equal("F01_DummyPage", SceneManager.Loaded.Last());

        Player.Reset();
        Scenes.Office("Hedgehog_Sting", false, hedgehog =>
        {
            GameObject bee = HostTest.Make("Bee", hedgehog.transform);
            bee.AddComponent<Animator>();
            HostTest.Make("BeeMedicine", bee.transform);
            bee.AddComponent<HedgehogBee>();
            hedgehog.GetComponent<Animator>().AddBehaviour("WaveGoodbye", new HedgehogStingState_WaveGoodbye());
        });
        Scenes.Arrive();
        GameObject beeMedicine = GameObject.Find("Bee").transform.GetChild(0).gameObject;
        // BeeMedicine stays hidden until the hedgehog plays WaveGoodbye, which shows it and sets
        // the bee's Action bool.
        Assert.False(beeMedicine.activeSelf);
        Scenes.AnimalAnimator.Play("WaveGoodbye");
        Assert.True(beeMedicine.activeSelf);
        Assert.True(GameObject.Find("Bee").GetComponent<Animator>().GetBool("Action"));
    }

    // The back button or Escape leaves for the waiting room (the page from the developer page); fast-complete cures first.
    [Fact]
    public void LeavingEarlyByButtonEscapeOrFastComplete()
    {
        Scenes.Office("Bunny_Wound");
        Scenes.Arrive();
        GameObject.Find("Canvas_Office/Btn_BackToWaitingRoom").GetComponent<Button>().onClick.Invoke();
        // The canvas is gone right after the click.
        Assert.Null(GameObject.Find("Canvas_Office"));
        Player.Run(1.3f);
        Assert.Equal("WaitingRoom", SceneManager.Loaded.Last());
        // Leaving uncured keeps the count at the 7 that Scenes.Office set.
        Assert.Equal(7, ManagerWaitingRoom.CurrentAnimalNum);

        Player.Reset();
        Scenes.Office("Bunny_Wound", true);
        Scenes.Arrive();
        // In developer mode, Escape plays the UI click and leads back to F01_DummyPage after 1.3
        // s.
        Input.SetKeyDown(KeyCode.Escape);
        Player.Run(1.3f);
        Assert.Contains("PlaySound:UIclick", Scenes.Posted);
        Assert.Equal("F01_DummyPage", SceneManager.Loaded.Last());

        Player.Reset();
        Scenes.Office("Bunny_Wound");
        Scenes.Arrive();
        // Fast complete finishes the treatment at once. One frame later the waiting room is loaded
        // with the count at 6 and "LastBunny" saved, as after a real cure.
        GameObject.Find("Canvas_Office/Btn_FastComplete").GetComponent<Button>().onClick.Invoke();
        Assert.True(Scenes.Animal.CompleteTreatTool());
        Player.Step();
        Assert.Equal("WaitingRoom", SceneManager.Loaded.Last());
        Assert.Equal(6, ManagerWaitingRoom.CurrentAnimalNum);
        Assert.Equal(1, PlayerPrefs.GetInt("LastBunny"));
    }
}
