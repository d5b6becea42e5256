// Waiting room and ending: the room's patients and effects, panning, picking a patient, the ending, a new
// round with the exit dialog, the developer page and the order switch.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test resets the game's statics, loads scenes with SceneManager.Load, feeds touches and keys
/// through Input and moves time on with Player.Step or Player.Run. It then checks posted sound
/// events, PlayerPrefs and the objects in the scene.
/// </summary>
public class WaitingRoomTests : HostTest
{
    // The game's statics outlive Player.Reset: each test starts them as a fresh launch does.
    public WaitingRoomTests()
    {
        // The room starts with seven patients left. The ending and new-round tests expect the
        // count to be set back to 7 after it was lowered to 0 or 3.
        ManagerWaitingRoom.CurrentAnimalNum = 7;
        ManagerWaitingRoom.isShowAllAnimals = false;
        // isOnceEnterScene is private and static, so only reflection can reset it. The first
        // test's second load expects the camera's entry animation to be off once the room has been
        // entered.
        typeof(ManagerWaitingRoom).GetField("isOnceEnterScene", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        SelectScene.AnimalPrefabName = null;
        // JustTest starts true. Picking a patient is expected to set it false, and the
        // developer-page test expects a tap to set it back to true.
        SelectScene.JustTest = true;
        UI_Dark_Obj.fadeout = false;
        // Setting both events to null drops every handler added by an earlier test's scenes.
        UI_Dark_Obj.EventOnLight = null;
        UI_Dark_Obj.EventOnDrak = null;
        Scenes.WaitingRoomGame();
    }

    /// <summary>
    /// Entries have the form "PlaySound:name" or "FadeOut:name", and the tests search them by exact
    /// string.
    /// </summary>
    static IReadOnlyList<string> Posted { get { return Fabric.EventManager.Instance.Posted; } }

    static Transform LoadWaitingRoom()
    {
        SceneManager.Load("WaitingRoom");
        // One frame runs after the load before AnimalRoot/Animals is looked up. The returned
        // transform's children are the patients, found by name.
        Player.Step();
        return GameObject.Find("AnimalRoot").transform.Find("Animals");
    }

    static string Form(Transform patient)
    {
        // The form is read from the animator controller's name, e.g.
        // "WaitingRoom_Bunny_StomachAche" for the bunny in form 1.
        return patient.GetComponentInChildren<Animator>().runtimeAnimatorController.name;
    }

    static void Tap(Vector3 world)
    {
        // The world point is projected through the main camera so the touch lands where the object
        // is drawn. Began and Ended each get a frame of their own.
        Vector3 screen = Camera.main.WorldToScreenPoint(world);
        Input.SetTouch(0, new Vector2(screen.x, screen.y), TouchPhase.Began);
        Player.Step();
        Input.SetTouch(0, new Vector2(screen.x, screen.y), TouchPhase.Ended);
        Player.Step();
    }

    // A finger on the pan area, above the patients.
    static void Finger(int id, float x, TouchPhase phase)
    {
        Input.SetTouch(id, new Vector2(x, 900), phase);
    }

    static float CameraX { get { return Camera.main.transform.position.x; } }

    // What the event system does for a press: pointer down, then the click.
    static void Press(GameObject button)
    {
        // Each UIClickAudio gets a pointer-down first. The new-round test expects four UIclick
        // posts after two presses and two Escape keys.
        foreach (UIClickAudio click in button.GetComponents<UIClickAudio>())
            click.OnPointerDown(new PointerEventData());
        button.GetComponent<Button>().onClick.Invoke();
    }

    [Fact]
    public void RoomShowsSavedFormsHidesLastTreatedAndLightsUpPatients()
    {
        // Each patient's key holds its form number, and its "Last" key holds the form last
        // treated. The owl, whose last treated form equals its form, is expected hidden. The unset
        // bunny is expected to be saved as form 1 with Last -1.
        PlayerPrefs.SetInt("Owl", 2);
        PlayerPrefs.SetInt("LastOwl", 2);
        PlayerPrefs.SetInt("Spider", 4);
        Transform animals = LoadWaitingRoom();
        Transform bunny = animals.Find("Bunny");

        Assert.Equal(1, PlayerPrefs.GetInt("Bunny"));
        Assert.Equal(-1, PlayerPrefs.GetInt("LastBunny"));
        Assert.Equal("WaitingRoom_Bunny_StomachAche", Form(bunny));
        Assert.Equal("WaitingRoom_Spider_BrokenBones", Form(animals.Find("Spider")));
        Assert.True(bunny.gameObject.activeSelf);
        Assert.False(animals.Find("Owl").gameObject.activeSelf);

        Assert.True(bunny.Find("Hat").gameObject.activeSelf);
        BoxCollider collider = bunny.GetComponent<BoxCollider>();
        Assert.True(collider.size == new Vector3(1, 2, 1) && collider.center == new Vector3(0, 0.5f, 0));
        Assert.Equal("Bandage", bunny.Find("Body").GetComponent<MeshRenderer>().sharedMaterials[1].name);
        Assert.True(bunny.Find("Shadow").position == new Vector3(-2, -1, 1));
        Material fur = Resources.Load<GameObject>("Prefab/AnimalRoot").transform.Find("Animals/Bunny/Body").GetComponent<MeshRenderer>().sharedMaterial;
        Assert.Equal("BunnyPatch", fur.mainTexture.name);
        Assert.Null(GameObject.Find("Swing_GRP (1)"));

        // On first entry the camera plays "Move" followed by Scenes.Ratio.
        Assert.Equal("Move" + Scenes.Ratio, Camera.main.GetComponent<Animator>().CurrentStateName);
        Assert.Contains("PlaySound:ventilator", Posted);
        Assert.Contains("PlaySound:music", Posted);
        // The patients' colliders stay off through the entry and are expected on after 3.1 s. The
        // picking and exit tests wait that long for this reason.
        Assert.False(collider.enabled);
        Player.Run(3.1f);
        Assert.True(collider.enabled);

        LoadWaitingRoom();
        Assert.False(Camera.main.GetComponent<Animator>().enabled);
        Assert.Null(Camera.main.GetComponent<Animator>().CurrentStateName);
    }

    [Fact]
    public void DragPansAgainstTheFingerGlidesIsDampedPastReboundAndSpringsBack()
    {
        LoadWaitingRoom();
        Finger(0, 500, TouchPhase.Began);
        Player.Step();
        // A 96-pixel drag to the right moves the camera 0.15 to the left, against the finger: 0.15
        // / 96 = 0.0015625 units per pixel.
        Finger(0, 596, TouchPhase.Moved);
        Player.Step();
        Assert.Equal(-0.15f, CameraX, 3);
        Finger(0, 596, TouchPhase.Ended);
        // After release the camera keeps gliding and is expected somewhere between -1 and -0.2.
        Player.Run(0.5f);
        Assert.InRange(CameraX, -1f, -0.2f);

        Finger(0, 100, TouchPhase.Began);
        Player.Step();
        // Undamped, 1800 pixels would give -2.8, but the camera stops at -2.
        Finger(0, 1900, TouchPhase.Moved);
        Player.Step();
        Assert.Equal(-2f, CameraX, 3);
        // Past the rebound, dragging back 900 pixels, worth 1.40625 undamped, moves the camera
        // only 0.140625, a tenth of that.
        Finger(0, 1000, TouchPhase.Moved);
        Player.Step();
        Assert.Equal(-2f + 0.140625f, CameraX, 3);
        Finger(0, 1000, TouchPhase.Ended);
        // Once released past the rebound, the camera springs back to -1 within 1.5 s.
        Player.Run(1.5f);
        Assert.Equal(-1f, CameraX, 3);
    }

    // Of two fingers moving in one frame the larger drag moves the camera, even when the smaller one comes second.
    [Fact]
    public void WithTwoFingersTheLargerDragWins()
    {
        LoadWaitingRoom();
        Finger(0, 500, TouchPhase.Began);
        Finger(1, 1500, TouchPhase.Began);
        Player.Step();
        // Finger 0 moves +192 pixels, worth -0.3, and finger 1 moves -96 pixels, worth +0.15. A
        // result of -0.3 shows the larger drag is used even though it was set first.
        Finger(0, 692, TouchPhase.Moved);
        Finger(1, 1404, TouchPhase.Moved);
        Player.Step();
        Assert.Equal(-0.3f, CameraX, 3);
    }

    [Fact]
    public void PickingAPatientFadesOutAndOpensTheOfficeForItOnce()
    {
        Transform animals = LoadWaitingRoom();
        Player.Run(3.1f);
        Tap(animals.Find("Bunny").position);
        Assert.Contains("PlaySound:UIclick", Posted);
        Assert.True(UI_Dark_Obj.fadeout);
        Assert.Contains("FadeOut:music", Posted);
        Assert.Contains("FadeOut:ventilator", Posted);
        // Picking one patient turns off the other patients' colliders and removes the room's
        // canvas.
        Assert.False(animals.Find("Owl").GetComponent<BoxCollider>().enabled);
        Assert.Null(GameObject.Find("Canvas_WaitingRoom"));

        // A tap on the owl during the fade must not start a second load. After 1.2 s exactly one
        // DoctorOffice load is expected, and it is for the bunny.
        Tap(animals.Find("Owl").position);
        Assert.DoesNotContain("DoctorOffice", SceneManager.Loaded);
        Player.Run(1.2f);
        Assert.Equal(1, SceneManager.Loaded.Count(scene => scene == "DoctorOffice"));
        Assert.Equal("Bunny_StomachAche", SelectScene.AnimalPrefabName);
        Assert.False(SelectScene.JustTest);
        Assert.Equal("Bunny", ManagerWaitingRoom.SeletcAnimalName);
        // Index 1 matches the bunny's saved form 1.
        Assert.Equal(1, ManagerWaitingRoom.SelectAnimalCurrentIndex);
    }

    [Theory]
    [InlineData("Ending")]
    [InlineData("EndingEnd")]
    public void WithNoPatientLeftTheEndingPlaysAndReturnsToTheMenu(string endState)
    {
        // With no patients left the room loads EndingScene instead of AnimalRoot and resets the
        // count to 7.
        ManagerWaitingRoom.CurrentAnimalNum = 0;
        SceneManager.Load("WaitingRoom");
        Player.Step();
        Assert.Contains("EndingScene", SceneManager.Loaded);
        Assert.Null(GameObject.Find("AnimalRoot"));
        Assert.Equal(7, ManagerWaitingRoom.CurrentAnimalNum);
        Animator cameraAnimator = Camera.main.GetComponent<Animator>();
        Assert.Equal("AnimalNullMove" + Scenes.Ratio, cameraAnimator.CurrentStateName);

        Player.Run(1f);
        Assert.False(cameraAnimator.enabled);
        Assert.Contains("PlaySound:endingMusic", Posted);
        Player.Run(0.6f);
        // After the camera animation is turned off, the camera is moved to the ending view and the
        // room lighting gives way to EndingLight.
        Assert.True(Camera.main.transform.position == new Vector3(3, 1, -6));
        Assert.Null(GameObject.Find("WaitingRoom_Lighting"));
        Assert.NotNull(GameObject.Find("EndingLight"));
        Animator elevator = GameObject.Find("EndingElevator").GetComponent<Animator>();
        Assert.False(elevator.GetBool("PlayEnding"));
        Player.Run(0.6f);
        Assert.True(elevator.GetBool("PlayEnding"));

        // Either elevator state, Ending or EndingEnd, is expected to lead to the Loading scene and
        // then to IntroMenu.
        elevator.Play(endState);
        Player.Run(2.5f);
        // The menu is reached through the Loading scene, with GameLoading.levelName naming it.
        // IntroMenu is only the last load after a further 2.5 s.
        Assert.Equal("Loading", SceneManager.Loaded.Last());
        Assert.Equal("IntroMenu", GameLoading.levelName);
        Assert.Contains("FadeOut:endingMusic", Posted);
        Player.Run(2.5f);
        Assert.Equal("IntroMenu", SceneManager.Loaded.Last());
    }

    [Fact]
    public void NewRoundShowsEveryPatientAndTheExitDialogOpensAndCloses()
    {
        PlayerPrefs.SetInt("Bunny", 2);
        PlayerPrefs.SetInt("LastBunny", 2);
        ManagerWaitingRoom.CurrentAnimalNum = 3;
        // Entering from the start button begins a new round. The test expects LastBunny back at
        // -1, the bunny shown again and the count back at 7.
        Make("Btn_Start").AddComponent<EnterWaitingRoom>().Enter();
        Transform animals = LoadWaitingRoom();
        Assert.True(animals.Find("Bunny").gameObject.activeSelf);
        Assert.Equal(-1, PlayerPrefs.GetInt("LastBunny"));
        Assert.Equal(7, ManagerWaitingRoom.CurrentAnimalNum);

        Transform canvas = GameObject.Find("Canvas_WaitingRoom").transform;
        GameObject exit = canvas.Find("Btn_Exit").gameObject;
        GameObject dialog = canvas.Find("ExitDialog").gameObject;
        Assert.False(exit.activeSelf);
        Player.Run(3.1f);
        Assert.True(exit.activeSelf);
        // Escape toggles between the exit button and the dialog, each key taking one frame. Btn_No
        // closes the dialog the way a second Escape does.
        Input.SetKeyDown(KeyCode.Escape);
        Player.Step();
        Assert.True(dialog.activeSelf && !exit.activeSelf);
        Input.SetKeyDown(KeyCode.Escape);
        Player.Step();
        Assert.True(exit.activeSelf && !dialog.activeSelf);
        Press(exit);
        Assert.True(dialog.activeSelf && !exit.activeSelf);
        Press(dialog.transform.Find("Btn_No").gameObject);
        Assert.True(exit.activeSelf && !dialog.activeSelf);
        Assert.Equal(4, Posted.Count(post => post == "PlaySound:UIclick"));
    }

    [Theory]
    [InlineData("F01_DummyPage_Owl_WholeInWing", "Owl_HoleWing")]
    [InlineData("F01_DummyPage_SpiderCold", "Spider_Cold")]
    public void DeveloperPageOpensTheTappedPatient(string page, string prefab)
    {
        // JustTest is cleared first so the assertion shows that the tap sets it.
        SelectScene.JustTest = false;
        SceneManager.Load("F01_DummyPage");
        Player.Step();
        Tap(GameObject.Find(page).transform.position);
        Assert.Equal(prefab, SelectScene.AnimalPrefabName);
        Assert.True(SelectScene.JustTest);
        Assert.Equal("DoctorOffice", SceneManager.Loaded.Last());
    }

    [Fact]
    public void SwitchOrderButtonMovesEveryPatientToItsNextForm()
    {
        // Each patient moves to its next form and the new form is saved. Spider goes from 2 to 3
        // (Cold), and the unset bunny goes from form 1 to Sunburn.
        PlayerPrefs.SetInt("Spider", 2);
        Transform animals = LoadWaitingRoom();
        Press(GameObject.Find("Canvas_WaitingRoom/Btn_SwitchOrder"));
        Assert.Equal("WaitingRoom_Bunny_Sunburn", Form(animals.Find("Bunny")));
        Assert.Equal("WaitingRoom_Owl_Flea", Form(animals.Find("Owl")));
        Assert.Equal("WaitingRoom_Spider_Cold", Form(animals.Find("Spider")));
        Assert.Equal(3, PlayerPrefs.GetInt("Spider"));
    }
}
