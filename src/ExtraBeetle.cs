/*
 * Beetle food that is the shared ExtraFood instance from Awake until it is destroyed.
 */
using UnityEngine;

public class ExtraBeetle : ExtraFood
{
    private void OnDestroy()
    {
        Instance = null;
    }

    protected override void OnAwake()
    {
        type = ToolType.Beetle;
        toolName = "Food";
        Instance = this;
    }
}
