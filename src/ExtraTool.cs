/*
 * Shared base for extra tools on top of TreatTool. OnTool runs when a touch is released on the
 * animal's trigger, or after the tool is held there for over two seconds. OnTool starts the
 * action, binds the mesh if there is one, turns the eyes to the tool and registers the tool with
 * the animal and the hint listener. Update then polls the animal's animation named by toolName. At
 * 0.99 normalized time, OnToolComplete resets the tool and reports completion.
 */
using HedgehogTeam.EasyTouch;
using UnityEngine;

public class ExtraTool : TreatTool
{
    private float autoReleaseTimer;
    private float autoReleaseTime = 2f;

    /// <summary>
    /// Adds time only while the tool is in use, idle and complete, matches the animal's wanted
    /// extra tool and touches its trigger; any failed check sets the timer back to 0. E.g. at 0.016
    /// seconds per call, the 126th call in a row passes 2 seconds.
    /// </summary>
    protected void AutoRelease(Gesture gesture)
    {
        if (isUse && !isActioning && isActionComplete && animal.CompareToExtraTool(type) && IsTriggerToolTrigger(gesture))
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

    protected void CheckActionComplete()
    {
        // The 0.99 threshold counts the animation as finished just before its very end.
        if (isActioning && animal.CheckAnimationComplete(toolName, .99f))
        {
            OnToolComplete();
        }
    }

    protected virtual void OnTool(Gesture gesture)
    {
        ToolActionStart();
        BindMesh bindMesh = transform.GetComponent<BindMesh>();
        if (null != bindMesh)
            bindMesh.working = true;
        EyeLookAtTool(gesture, animal, false);
        animal.RemoveByebyeTool(this);
        animal.CheckByebyeComplete();
        animal.OnExtraTool(this);
        HintListener.Instance.ListenInput(this);
    }

    protected virtual void OnToolComplete()
    {
        ResetTool();
        animal.OnExtraToolComplete(this);
    }

    private void Update()
    {
        CheckActionComplete();
    }

    protected override bool DecideTouchUp(Gesture gesture)
    {
        // While an action runs, a release does nothing and the base decision is skipped.
        if (isActioning) return false;
        if (animal.CompareToExtraTool(type) && IsTriggerToolTrigger(gesture))
        {
            OnTool(gesture);
            return false;
        }
        return base.DecideTouchUp(gesture);
    }

    /// <summary>
    /// In the two follow states the last EyeLookAtTool argument depends on whether an action runs,
    /// and an acting tool also stops AnimalLookAt. The Deny states always pass false, and the other
    /// states skip the call. AutoRelease runs for every state.
    /// </summary>
    protected override void TouchDown(Gesture gesture)
    {
        switch (animal.state)
        {
            case AnimalState.Idel:
                break;
            case AnimalState.FollowWorry:
                if (isActioning)
                {
                    EyeLookAtTool(gesture, animal, false);
                    AnimalLookAt.Instance.NotLookAt();
                }
                else
                {
                    EyeLookAtTool(gesture, animal, true);
                }
                break;
            case AnimalState.Treat:
                break;
            case AnimalState.Cure:
                break;
            case AnimalState.FollowHappy:
                if (isActioning)
                {
                    EyeLookAtTool(gesture, animal, false);
                    AnimalLookAt.Instance.NotLookAt();
                }
                else
                {
                    EyeLookAtTool(gesture, animal, true);
                }
                break;
            case AnimalState.Deny:
                EyeLookAtTool(gesture, animal, false);
                break;

            case AnimalState.DenyHappy:
                EyeLookAtTool(gesture, animal, false);
                break;

            default:
                break;
        }

        AutoRelease(gesture);
    }

    protected override void TouchStart(Gesture gesture)
    {
        base.TouchStart(gesture);
        AutoRelease(gesture);
    }

    protected override void TouchUp(Gesture gesture)
    {
        base.TouchUp(gesture);
        AutoRelease(gesture);
    }
}
