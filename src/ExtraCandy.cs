/*
 * Candy tool whose eating is timed with Invoke. About 0.6 seconds after use, EatCandy plays the
 * candy sound and steps the mesh animation, and 0.5 seconds later ToolBack resets the candy and
 * marks it acting again. Completion cancels any pending call, advances the mesh once more if
 * frames remain and re-enables the collider.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class ExtraCandy : ExtraTool
{
    private MeshAnimationGo mag;

    protected override void OnToolComplete()
    {
        base.OnToolComplete();
        // Drops pending EatCandy or ToolBack calls so they cannot fire after completion.
        CancelInvoke();
        if (!mag.LastMesh())
        {
            mag.NextMesh();
        }
        GetComponent<Collider>().enabled = true;
    }

    /// <summary>
    /// Skips base.OnTool and repeats its steps here without the BindMesh step, and it also removes
    /// the candy from the animal's extra tools.
    /// </summary>
    protected override void OnTool(Gesture gesture)
    {
        GetComponent<Collider>().enabled = false;
        Invoke("EatCandy", 0.6f);
        ToolActionStart();
        EyeLookAtTool(gesture, animal, false);
        animal.RemoveByebyeTool(this);
        animal.CheckByebyeComplete();
        animal.OnExtraTool(this);
        animal.RemoveExtraTool(this);
        HintListener.Instance.ListenInput(this);
    }

    private void ToolBack()
    {
        ResetTool();
        isActioning = true;
        isActionComplete = false;
    }

    private void EatCandy()
    {
        ToolAudio.CandyApply();
        if (!mag.LastMesh())
        {
            mag.NextMesh();
        }
        Invoke("ToolBack", 0.5f);
    }

    protected override bool DecideTouchUp(Gesture gesture)
    {
        ToolActionComplete();
        isActionComplete = true;
        return base.DecideTouchUp(gesture);
    }

    protected override void OnAwake()
    {
        type = ToolType.Candy;
        toolName = "Candy";
    }

    protected override void OnStart()
    {
        mag = GetComponentInChildren<MeshAnimationGo>();
    }
}
