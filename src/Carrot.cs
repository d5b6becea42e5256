/*
 * Food tool for the animal. Applying it schedules a bite sound and turns off the collider. Update
 * pushes progress and polls the animal's "Food" animation. Completion resets the tool, notifies
 * the animal and hides the first child.
 */
using UnityEngine;

public class Carrot : DragDropTool
{
    [SerializeField]
    private string AnimalSick;
    /// <summary>
    /// Finishes the tool if it is acting or already done; otherwise the carrot just goes back to
    /// its origin.
    /// </summary>
    protected override void OnPickedOthers()
    {
        if (isActioning || isActionComplete)
        {
            OnToolComplete();
        }
        else
        {
            ResetTool(true);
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

        // Runs 1.8 seconds after application and only makes a sound for the sick state that
        // EatFruitAudio matches.
        Invoke("EatFruitAudio", 1.8f);
        GetComponent<Collider>().enabled = false;
    }

    protected override void OnToolComplete()
    {
        ResetTool(true);

        animal.OnTreatToolComplete(this);
        transform.GetChild(0).gameObject.SetActive(false);
    }

    void EatFruitAudio()
    {
        // AnimalSick is set in the Inspector; any other value plays nothing.
        if (AnimalSick == "Bunny_StomachAche")
        {
            FabricAudio.Instance.Play("appleBite/bunny");
        }
    }

    protected override void TouchStart(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        base.TouchStart(gesture);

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

    void Update()
    {
        SetBarProgressValue();
        CheckToolComplete();
    }

    protected override void OnAwake()
    {
        type = ToolType.Carrot;
        toolName = "Food";
    }
}
