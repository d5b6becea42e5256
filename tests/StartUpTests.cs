using UnityEngine;
using Xunit;

public class StartUpTests : HostTest
{
    [Fact]
    public void LaunchCreatesHiddenFpsObjectAndSetsFrameRate()
    {
        var manager = new GameObject("_FabricManager", typeof(Fabric.FabricManager));
        Resources.Add("_FabricManager", manager);
        Player.Launch(typeof(LaunchTool).Assembly);
        Player.Step();
        GameObject fps = GameObject.Find("FPS");
        Assert.NotNull(fps);
        Assert.Equal(60, Application.targetFrameRate);
        Assert.True(Input.multiTouchEnabled);
        Assert.NotNull(Fabric.EventManager.Instance);
    }
}
