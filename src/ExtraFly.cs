/*
 * Fly food that is the shared ExtraFood instance from Awake until it is destroyed.
 */
using UnityEngine;

public class ExtraFly : ExtraFood
{
    private void OnDestroy()
    {
        Instance = null;
    }

    protected override void OnAwake()
    {
        type = ToolType.Fly;
        toolName = "Food";
        Instance = this;
    }
}
