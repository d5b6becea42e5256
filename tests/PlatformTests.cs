// Start-up and platform: launch, sound settings, the Android start gate, the licence check, lock after idle.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlatformTests : HostTest
{
    public PlatformTests() : base(false) { }

    /// <summary>
    /// Registers Scenes.AndroidStart under the name "Start", loads it and returns the AndroidSDK
    /// component found by object name. Calling it a second time in a test reloads the scene, which
    /// is how tests check that a request is made only once.
    /// </summary>
    static AndroidSDK LoadStartScene()
    {
        SceneManager.AddScene("Start", Scenes.AndroidStart);
        SceneManager.Load("Start");
        return GameObject.Find("AndroidSDK").GetComponent<AndroidSDK>();
    }

    /// <summary>
    /// Steps one frame so the component's first frame has run before the caller checks
    /// Screen.sleepTimeout or starts the idle count.
    /// </summary>
    static AndroidSleepTimeout MakeSleepTimeout()
    {
        AndroidSleepTimeout timeout = new GameObject("AndroidSleepTimeout").AddComponent<AndroidSleepTimeout>();
        Player.Step();
        return timeout;
    }

    /// <summary>
    /// Counts exact matches of call in AndroidJavaSide.Calls, so prefixed or argument-bearing calls
    /// don't count; returns 0 when the call never happened.
    /// </summary>
    static int Count(string call)
    {
        int n = 0;
        foreach (string c in AndroidJavaSide.Calls) if (c == call) n++;
        return n;
    }

    [Fact]
    public void LaunchMakesHiddenPersistentFpsAndFabricManager()
    {
        Scenes.FabricManagerPrefab();
        Input.multiTouchEnabled = false;
        // The empty IntroMenu scene gives launch something to load without building the whole
        // menu.
        SceneManager.AddScene("IntroMenu", () => { });
        Player.Launch(typeof(LaunchTool).Assembly);
        SceneManager.Load("IntroMenu");
        // One frame lets the objects created at launch exist before they are looked up by name.
        Player.Step();
        GameObject fps = GameObject.Find("FPS");
        Assert.Equal(HideFlags.HideInHierarchy, fps.hideFlags);
        Assert.NotNull(fps.GetComponent<FpsShow>());
        Assert.NotNull(Fabric.EventManager.Instance);
        Assert.True(Input.multiTouchEnabled);
        Assert.Equal(60, Application.targetFrameRate);
    }

    [Fact]
    public void FabricAudioCallsPostToTheEventManagerOnceItExists()
    {
        FabricAudio audio = FabricAudio.Instance;
        // Before any Fabric manager exists, Play posts nothing and FindEvent("Music") reports
        // false.
        audio.Play("Music");
        Assert.False(audio.FindEvent("Music"));
        Scenes.FabricManagerPrefab();
        Player.Launch(typeof(LaunchTool).Assembly);
        Fabric.EventManager fe = Fabric.EventManager.Instance;
        fe.EventNames.Add("Music");
        audio.Play("Music");
        audio.Stop("Music");
        audio.FadeIn("Rain");
        audio.FadeOut("Rain");
        audio.AdvanceSequence("Steps");
        // The expected posts show that one replace becomes three: remove "Menu", add "Office",
        // then reset the DynamicMixer, in that order.
        audio.ReplacePreset("Office", "Menu");
        audio.SetParameter("Music", "Volume", 0.5f);
        audio.StopAll();
        // Assert.Equal compares the whole sequence, so both the order and the count of posts
        // matter.
        Assert.Equal(new[] { "PlaySound:Music", "StopSound:Music", "FadeIn:Rain", "FadeOut:Rain", "AdvanceSequence:Steps",
            "RemovePreset:DynamicMixer:Menu", "AddPreset:DynamicMixer:Office", "ResetDynamicMixer:DynamicMixer",
            "SetParameter:Music:Volume=0.5", "StopAll" }, fe.Posted);
        Assert.True(audio.FindEvent("Music"));
        // "Rain" was never added to EventNames, so FindEvent stays false even though Rain events
        // were posted.
        Assert.False(audio.FindEvent("Rain"));
    }

    [Fact]
    public void MuteSettingsAreSavedAsOneOrZeroAndReadBack()
    {
        FabricAudio audio = FabricAudio.Instance;
        // SetMute(true, false) stores music as 1 and sound as 0; the -1 defaults catch a key that
        // was never written.
        audio.SetMute(true, false);
        Assert.Equal(1, PlayerPrefs.GetInt("MusicMute", -1));
        Assert.Equal(0, PlayerPrefs.GetInt("SoundMute", -1));
        audio.SetMusicMute(false);
        audio.SetSoundMute(true);
        // The three-argument form with a false last argument leaves the values from the two calls
        // above unchanged: music stays off and sound stays on.
        audio.SetMute(true, false, false);
        Assert.False(audio.GetMusicMute());
        Assert.True(audio.GetSoundMute());
    }

    [Fact]
    public void WithPermissionTheLoadingPanelShowsItsBarLaterLoadsTheMenuAndDeviceAdminIsAskedOnce()
    {
        Scenes.Menu();
        AndroidSDK sdk = LoadStartScene();
        Player.Step();
        Assert.True(sdk.gameloading.activeSelf);
        Assert.False(sdk.gameloadingbar.activeSelf);
        Assert.False(sdk.gameUI.activeSelf);
        // After 0.5 s the loading bar shows and BindAdmin has been stored as 1.
        Player.Run(0.5f);
        Assert.True(sdk.gameloadingbar.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("BindAdmin"));
        // Two more seconds are enough for IntroMenu to be the last scene loaded.
        Player.Run(2f);
        Assert.NotNull(GameObject.Find("IntroMenuMgr").GetComponent<IntroMenuMgr>());
        Assert.Equal("IntroMenu", SceneManager.Loaded[SceneManager.Loaded.Count - 1]);
        // The licence refusal shows one 561 box, but without a click the app does not quit.
        Assert.Equal(new[] { 561 }, AndroidJavaSide.MessageBoxes);
        Assert.False(Application.HasQuit);
        // Reloading the start scene must not ask for device admin a second time.
        LoadStartScene();
        Assert.Equal(1, Count("SleepManager.RequestAdminPermission"));
    }

    [Fact]
    public void MissingExpansionFileIsFetchedAndPolledForBeforeTheGameStarts()
    {
        // A fresh temporary folder per run keeps the expansion-file check from seeing files left
        // by another run.
        string dir = Path.Combine(Path.GetTempPath(), "obb-" + Guid.NewGuid().ToString("N"));
        GooglePlayDownloader.ExpansionFilePath = dir;
        try
        {
            AndroidSDK sdk = LoadStartScene();
            string main = Path.Combine(dir, "main.obb");
            Assert.True(File.Exists(main));
            // Removing the file makes the start gate keep polling, as if the download had not
            // finished.
            File.Delete(main); // the download is still running
            Player.Run(1.2f);
            // With no file after 1.2 s, the loading panel stays hidden.
            Assert.False(sdk.gameloading.activeSelf);
            File.WriteAllBytes(main, new byte[] { 1 });
            Player.Run(0.5f);
            // Once the file exists, the panel appears within 0.5 s.
            Assert.True(sdk.gameloading.activeSelf);
            Assert.Contains(Debug.Lines, l => l == "Log: downloading file://" + main);
        }
        finally { Directory.Delete(dir, true); }
    }

    [Fact]
    public void WithoutPermissionThePromptIsInTheSystemLanguageAndTheRetryAsksAgain()
    {
        AndroidJavaSide.HasStoragePermission = false;
        // The answer returned to the permission request chooses which prompt text is shown;
        // "text1" is the first prompt.
        AndroidJavaSide.PermissionRequestAnswer = "text1";
        Application.systemLanguage = SystemLanguage.German;
        AndroidSDK sdk = LoadStartScene();
        Player.Step();
        Assert.True(sdk.gameUI.activeSelf);
        Assert.False(sdk.gameloading.activeSelf);
        // The gate records "permission" under CheckP when it has to ask.
        Assert.Equal("permission", PlayerPrefs.GetString("CheckP"));
        Assert.Equal(1, Count("UnityPlayerActivity.FirstPermissionCheck"));
        Assert.StartsWith("Diese App verwendet", sdk.uitext.text);
        Assert.True(sdk.gameBt.activeSelf);

        // After the retry, "text3" switches the prompt to the device-settings message and hides
        // the retry button.
        AndroidJavaSide.PermissionRequestAnswer = "text3";
        sdk.HitPermission();
        Player.Step();
        Assert.Equal(1, Count("UnityPlayerActivity.DoRequest"));
        Assert.Contains("Geräteeinstellungen", sdk.uitext.text);
        Assert.False(sdk.gameBt.activeSelf);

        // On a second load the gate calls DoRequestTwo and does not repeat FirstPermissionCheck.
        LoadStartScene();
        Assert.Equal(1, Count("UnityPlayerActivity.DoRequestTwo"));
        Assert.Equal(1, Count("UnityPlayerActivity.FirstPermissionCheck"));
    }

    [Fact]
    public void ChineseDeviceWithoutPermissionGetsThePromptInItsScript()
    {
        AndroidJavaSide.HasStoragePermission = false;
        // Country TW together with the Chinese language selects the traditional-script prompt.
        AndroidJavaSide.CountryISO = "TW";
        AndroidJavaSide.PermissionRequestAnswer = "text2";
        Application.systemLanguage = SystemLanguage.Chinese;
        AndroidSDK sdk = LoadStartScene();
        Player.Step();
        Assert.True(sdk.gameUI.activeSelf);
        Assert.StartsWith("在加載本App前", sdk.uitext.text);
    }

    [Fact]
    public void LicenceCheckRefusesLeavesPurchasedUnsetAndA561ClickQuits()
    {
        LoadStartScene();
        // The first frame starts the licence check; the second delivers the 561 result back to the
        // game.
        Player.Step();
        Assert.Contains(AndroidJavaSide.Calls, c => c.StartsWith("RRClass.InitLVL("));
        Player.Step();
        Assert.Contains("LVLResult(561)", AndroidJavaSide.Sent);
        Assert.Contains("LVL: Result=Not Purchased", Fabric.Answers.Answers.Logged);
        // A refusal leaves Purchased unset rather than storing a false value.
        Assert.False(PlayerPrefs.HasKey("Purchased"));
        Assert.False(Application.HasQuit);
        // Only clicking the 561 box makes the app quit.
        AndroidJavaSide.ClickMessageBox();
        Player.Step();
        Assert.True(Application.HasQuit);
        Assert.False(PlayerPrefs.HasKey("Purchased"));
    }

    [Fact]
    public void IdleForTheTimeoutLocksWhenDeviceAdminIsActive()
    {
        // With device admin active, the idle timeout locks the device instead of only restoring
        // the sleep setting.
        AndroidJavaSide.AdminActive = true;
        MakeSleepTimeout();
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        // In 0.25 s steps, nothing locks at 179 s; two more seconds cross the timeout and produce
        // exactly one lock.
        Player.Run(179f, 0.25f);
        Assert.Equal(0, Count("SleepManager.lockNow"));
        Player.Run(2f, 0.25f);
        Assert.Equal(1, Count("SleepManager.lockNow"));
    }

    [Fact]
    public void AHeldTouchStopsTheCountAndItsReleaseRestartsItThenTheSystemSettingReturnsWithoutAdmin()
    {
        MakeSleepTimeout();
        Player.Run(100f, 0.25f);
        Input.SetTouch(0, new Vector2(10f, 10f), TouchPhase.Began);
        // While the touch is held, the 200 s do not count toward the timeout.
        Player.Run(200f, 0.25f);
        Input.SetTouch(0, new Vector2(10f, 10f), TouchPhase.Ended);
        Player.Run(179f, 0.25f);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        // 179 + 2 s after the release the timeout is reached, but without admin it only returns
        // Screen.sleepTimeout to SystemSetting.
        Player.Run(2f, 0.25f);
        Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);
        Assert.Equal(0, Count("SleepManager.lockNow"));
    }

    [Fact]
    public void AHeldClickAndAPauseStopTheCountAndReleaseOrResumeRestartIt()
    {
        AndroidJavaSide.AdminActive = true;
        MakeSleepTimeout();
        Input.SetMouseButton(0, true);
        // A held mouse button pauses the count the same way a touch does.
        Player.Run(200f, 0.25f);
        Input.SetMouseButton(0, false);
        Player.Run(179f, 0.25f);
        Player.SendToAll("OnApplicationPause", true);
        // While paused, 200 s pass without a lock even though 179 s had already been counted after
        // the release.
        Player.Run(200f, 0.25f);
        Assert.Equal(0, Count("SleepManager.lockNow"));
        Player.SendToAll("OnApplicationPause", false);
        // The count restarts on resume, so a full 181 s is needed before the one lock.
        Player.Run(181f, 0.25f);
        Assert.Equal(1, Count("SleepManager.lockNow"));
    }
}
