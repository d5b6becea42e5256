// Test scenes for start-up and platform: the Fabric manager prefab and the first scene's Android start gate.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>The "_FabricManager" prefab the host provides in Resources (a manager with one nested group).</summary>
    public static void FabricManagerPrefab()
    {
        var manager = new GameObject("_FabricManager", typeof(Fabric.FabricManager));
        GameObject music = HostTest.Make("Music", manager.transform);
        music.AddComponent<Fabric.GroupComponent>();
        HostTest.Make("Menu", music.transform).AddComponent<Fabric.GroupComponent>();
        Resources.Add("_FabricManager", manager);
    }

    /// <summary>"AndroidSDK" (the Java side's message target) with its loading panel, bar and permission prompt.</summary>
    public static void AndroidStart()
    {
        GameObject go = HostTest.Make("AndroidSDK");
        AndroidSDK sdk = go.AddComponent<AndroidSDK>();
        sdk.gameloading = HostTest.Make("Loading", go.transform);
        sdk.gameloadingbar = HostTest.Make("LoadingBar", go.transform);
        sdk.gameUI = HostTest.Make("PermissionUI", go.transform);
        sdk.gameBt = HostTest.Make("Retry", sdk.gameUI.transform);
        sdk.uitext = HostTest.Make("Text", sdk.gameUI.transform).AddComponent<Text>();
    }
}
