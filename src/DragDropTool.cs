/*
 * Base for tools that are dragged onto the animal and applied by release or by holding. OnTool
 * applies the tool: it starts the action, sets any BindMesh working, removes this tool from the
 * animal, checks treatment completion, hands the tool to the animal and fills the progress.
 * Subclasses override OnTool and OnToolComplete. They call SetBarProgressValue each frame and
 * AutoRelease from their touch handlers.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class DragDropTool : TreatTool
{
    float autoReleaseTimer;
    /// <summary>
    /// Seconds the tool must be held over its trigger before it applies itself.
    /// </summary>
    float autoReleaseTime = 2f;
    protected virtual void OnTool(Gesture gesture)
    {
        ToolActionStart();

        BindMesh bind = transform.GetComponent<BindMesh>();
        if (bind != null)
        {
            bind.working = true;
        }

        // The tool is removed from the animal and completion is checked before the animal is told
        // the tool is in use.
        animal.RemoveTreatTool(this);
        animal.CheckTreatComplete();

        animal.OnTreatTool(this);
        progressValue = 1f;

        HintListener.Instance.ListenInput(this);
    }

    protected virtual void OnToolComplete()
    {
    }

    protected void SetBarProgressValue()
    {
        if (isActioning)
        {
            // Updates only while the animal plays the animation named by toolName; the bar shows
            // that animation's normalized time.
            if (animal.CheckCurrentAnimation(toolName))
            {
                StatusBar.Instance.SetProgress(type, animal.GetCurrentAnimationNormalizedTime(toolName));
            }
        }
    }

    protected void AutoRelease(Gesture gesture)
    {
        // While the tool is in use, idle and finished, and is held over the trigger of an animal
        // that wants it, each call adds the frame time. Any other case resets the timer. For
        // example, at 60 calls per second about 121 calls pass before OnTool runs, since the test
        // is strictly above 2 seconds.
        if (isUse && !isActioning && isActionComplete)
        {
            if (animal.CompareToTreatTool(type) && IsTriggerToolTrigger(gesture))
            {
                autoReleaseTimer += Time.deltaTime;
                if (autoReleaseTimer > autoReleaseTime)
                {
                    OnTool(gesture);
                }
            }
            else
            {
                autoReleaseTimer = 0;
            }
        }
        else
        {
            autoReleaseTimer = 0;
        }
    }

    protected override bool DecideTouchUp(Gesture gesture)
    {
        // A tool that is acting ignores releases.
        if (isActioning)
        {
            return false;
        }

        // Releasing the right tool over its trigger applies it and skips the base handling.
        if (animal.CompareToTreatTool(type) && IsTriggerToolTrigger(gesture))
        {
            OnTool(gesture);
            return false;
        }

        return base.DecideTouchUp(gesture);
    }

    protected override void TouchDown(Gesture gesture)
    {
        // In the worried-follow state, the right tool over the trigger calls GetTrueTool and sets
        // the follow speed to 1. The deny states call EyeLookAtTool with false, the other looking
        // states call it with true, and Idel and Cure do nothing.
        switch (animal.state)
        {
            case AnimalState.Idel:
                break;
            case AnimalState.FollowWorry:

                EyeLookAtTool(gesture, animal, true);

                if (IsTriggerToolTrigger(gesture))
                {
                    if (animal.CompareToTreatTool(type))
                    {
                        animal.GetTrueTool(false);
                        followSpeed = 1;
                    }
                }
                break;
            case AnimalState.Treat:

                EyeLookAtTool(gesture, animal, true);

                break;
            case AnimalState.Cure:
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
