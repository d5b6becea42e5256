/*
 * Apple food tool that steps a child mesh animation one frame per bite and removes itself from the
 * animal's extra tools once the last mesh shows. Touching it marks the action complete, using it
 * disables its collider, and resetting turns the collider back on.
 */
using UnityEngine;

public class ExtraApple : ExtraTool
{
    private MeshAnimationGo meshAnimation;

    /// <summary>
    /// Steps at most one frame per call, then checks again, so the bite that reaches the last mesh
    /// also removes the tool in the same call.
    /// </summary>
    public void EatFruitsTimes()
    {
        if (!meshAnimation.LastMesh())
        {
            meshAnimation.NextMesh();
        }

        if (meshAnimation.LastMesh())
        {
            animal.RemoveExtraTool(this);
        }
    }

    /// <summary>
    /// Puts the apple back and marks it as acting and not complete, the reverse of what TouchStart
    /// sets.
    /// </summary>
    public void FruitsBackPos()
    {
        ResetTool(true);
        isActioning = true;
        isActionComplete = false;
    }

    public override void ResetTool(bool backOrigin = true)
    {
        base.ResetTool();
        GetComponent<Collider>().enabled = true;
    }

    protected override void OnTool(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        base.OnTool(gesture);
        GetComponent<Collider>().enabled = false;
    }

    protected override void TouchStart(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        base.TouchStart(gesture);
        isActioning = false;
        isActionComplete = true;
    }

    protected override void OnAwake()
    {
        type = ToolType.Apple;
        if (toolName != "ExtraFood")
            toolName = "Food";
    }

    protected override void OnStart()
    {
        meshAnimation = GetComponentInChildren<MeshAnimationGo>();
    }
}
