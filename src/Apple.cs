/*
 * Drives a food tool for the animal. Once dropped on the animal it turns off its collider, and
 * each frame it pushes the animation progress to the status bar and polls the animal until the
 * "Food" animation ends. On completion it notifies the animal and resets. It then adds an
 * ExtraApple component to the same GameObject, if there is none, and destroys itself, so later
 * feeding goes through that component. FruitsBackPos re-arms the tool and is called partway
 * through the fruit animation state.
 */
using UnityEngine;

public class Apple : DragDropTool
{

    MeshAnimationGo meshAnimation;

    /// <summary>
    /// Advances the child mesh animation one step. meshAnimation is only set in OnStart, so this
    /// needs Start to have run and a MeshAnimationGo below this object.
    /// </summary>
    public void EatFruitsTimes()
    {
        meshAnimation.NextMesh();
    }

    public void FruitsBackPos()
    {
        ResetTool(true);

        GetComponent<Collider>().enabled = true;
        if (gameObject.GetComponent<ExtraApple>() == null)
        {
            ExtraApple exApple = gameObject.AddComponent<ExtraApple>();
            exApple.toolName = "ExtraFood";
            exApple.triggerTag = triggerTag;
        }

        // Re-arming marks the tool as acting but unfinished, so Update keeps polling the food
        // animation and will reach OnToolComplete.
        isActioning = true;
        isActionComplete = false;
        if (CurrentTool == null)
        {
            CurrentTool = this;
        }
    }

    void CheckToolComplete()
    {
        if (isActioning)
        {
            if (animal.CheckAnimationComplete(toolName))
            {
                OnToolComplete();
            }
        }
    }

    protected override void OnTool(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        base.OnTool(gesture);
        GetComponent<Collider>().enabled = false;
    }

    protected override void OnToolComplete()
    {
        animal.OnTreatToolComplete(this);

        ResetTool(true);

        GetComponent<Collider>().enabled = true;
        if (gameObject.GetComponent<ExtraApple>() == null)
        {
            ExtraApple exApple = gameObject.AddComponent<ExtraApple>();
            exApple.toolName = "ExtraFood";
            exApple.triggerTag = triggerTag;
        }

        // Only this component is removed, and at once, so the ExtraApple added above is the tool
        // left on the object.
        DestroyImmediate(this);
    }

    protected override void TouchStart(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        base.TouchStart(gesture);

        // Clearing isActioning and setting isActionComplete meet AutoRelease's check, so a held
        // apple can apply itself after the hold time.
        isActioning = false;
        isActionComplete = true;
        AutoRelease(gesture);
    }

    protected override void TouchDown(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        base.TouchDown(gesture);

        AutoRelease(gesture);
    }

    protected override void TouchUp(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        base.TouchUp(gesture);

        AutoRelease(gesture);
    }

    protected override void OnAwake()
    {
        type = ToolType.Apple;
        toolName = "Food";
    }

    protected override void OnStart()
    {
        meshAnimation = GetComponentInChildren<MeshAnimationGo>();
    }

    void Update()
    {
        SetBarProgressValue();
        CheckToolComplete();
    }
}
