/*
 * Serves as the base for tools used by touching over the animal. TouchDown dispatches on the
 * animal's state: only in Treat does it forward to the subclass's OnTool, and most other states
 * make the animal's eyes follow the tool. In FollowWorry, holding the right tool over the trigger
 * calls GetTrueTool. OnToolComplete marks the tool done, sends it home and has the animal drop it
 * and check whether all treatment is finished; subclasses call it after their own cleanup.
 */
using HedgehogTeam.EasyTouch;

public class SwipeTool : TreatTool {

    /// <summary>
    /// Set only in OnToolComplete; the Cure case in TouchDown reads it.
    /// </summary>
    protected bool isComplete;

    public override void ResetTool(bool backOrigin = true)
    {
        // Always returns the tool to its origin, whatever backOrigin is.
        base.ResetTool(true);
        // BindMesh is optional; tools without it skip this step.
        var bindMesh = GetComponent<BindMesh>();
        if (bindMesh != null)
            bindMesh.working = true;
    }

    protected virtual void OnTool(Gesture gesture) { }

    protected virtual void OnToolComplete()
    {
        ToolActionComplete();
        isComplete = true;
        ToolBackOriginPos(true);
        animal.RemoveTreatTool(this);
        animal.CheckTreatComplete();
        animal.OnTreatToolComplete(this);
    }

    protected override bool DecideTouchUp(Gesture gesture)
    {
        // Releasing ends the current action and marks it complete before the base handles the
        // release.
        ToolActionComplete();
        isActionComplete = true;
        return base.DecideTouchUp(gesture);
    }

    protected override void TouchDown(Gesture gesture)
    {
        switch (animal.state)
        {
            case AnimalState.Idel:
                break;
            case AnimalState.FollowWorry:
                EyeLookAtTool(gesture, animal, true);
                if (IsTriggerToolTrigger(gesture) && animal.CompareToTreatTool(type))
                {
                    animal.GetTrueTool();
                    followSpeed = 1;
                }
                break;
            case AnimalState.Treat:
                EyeLookAtTool(gesture, animal, false);
                OnTool(gesture);
                break;
            case AnimalState.Cure:
                // The final EyeLookAtTool argument is true only once this tool has completed.
                if (isComplete)
                    EyeLookAtTool(gesture, animal, true);
                else
                    EyeLookAtTool(gesture, animal, false);
                    break;
            case AnimalState.FollowHappy:
                EyeLookAtTool(gesture, animal, true);
                break;
            case AnimalState.Deny:
                EyeLookAtTool(gesture, animal, false);
                break;
            case AnimalState.DenyHappy:
                EyeLookAtTool(gesture, animal, false);
                break;
        }
    }

}
