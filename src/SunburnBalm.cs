/*
 * Runs a balm tool that follows the same pattern as the flea shampoo. While an action runs, each
 * RaycastCheck hit on a SetSunburnColor object calls DecreaseColor and adds 1/actionMax progress.
 * The tool completes when no SetSunburnColor components remain under triggerParent; this code
 * never removes them itself. So completion depends on their disappearance, not on the hit count.
 * The Open/Close/Flow animator parameters and raycastCheck.check are handled as in the shampoo.
 */
using HedgehogTeam.EasyTouch;
using UnityEngine;

public class SunburnBalm : SwipeTool {

    [SerializeField]
    private Transform triggerParent;
    [SerializeField]
    private int actionMax;

    private Animator animator;
    private RaycastCheck raycastCheck;
    private float progressAdd;

    public override void ToolBackOriginPosComplete()
    {
        base.ToolBackOriginPosComplete();
        raycastCheck.check = false;
    }

    protected override void OnTool(Gesture gesture)
    {
        if (triggerParent.GetComponentsInChildren<SetSunburnColor>().Length == 0)
            return;
        if (!isActioning)
        {
            raycastCheck.check = true;
            animal.OnTreatTool(this);
            animator.SetBool("Flow", true);
        }
        ToolActionStart();
        if (raycastCheck.isHit)
        {
            raycastCheck.hitObject.GetComponent<SetSunburnColor>().DecreaseColor();
            // The hit is cleared so it isn't counted again next frame; unlike the shampoo, the
            // target keeps its collider and can be hit repeatedly.
            raycastCheck.ResetHit();
            progressValue += progressAdd;
            StatusBar.Instance.SetProgress(type, progressValue);
            ToolAudio.SunburnBalmApply();
            HintListener.Instance.ListenInput(this);
        }
        // The action ends, but the tool stays usable, when the animal stops expecting this tool or
        // the gesture leaves the trigger area.
        if (!animal.CompareToTreatTool(type) || !IsTriggerToolTrigger(gesture))
        {
            ToolActionComplete();
            isActionComplete = true;
            animal.FollowTool();
            animator.SetBool("Flow", false);
        }
        if (triggerParent.GetComponentsInChildren<SetSunburnColor>().Length == 0)
        {
            OnToolComplete();
            ToolAudio.SunburnBalmStop();
        }
    }

    protected override void OnToolComplete()
    {
        animal.ResetTrigger("FollowWorry");
        animator.ResetTrigger("Open");
        animator.SetBool("Flow", false);
        animator.SetTrigger("Close");
        base.OnToolComplete();
    }

    protected override bool DecideTouchUp(Gesture gesture)
    {
        animator.ResetTrigger("Open");
        animator.SetBool("Flow", false);
        animator.SetTrigger("Close");
        ToolAudio.SunburnBalmStop();
        return base.DecideTouchUp(gesture);
    }

    protected override void TouchStart(Gesture gesture)
    {
        base.TouchStart(gesture);
        animator.ResetTrigger("Close");
        animator.SetBool("Flow", false);
        animator.SetTrigger("Open");
    }

    public override void ResetTool(bool backOrigin = true)
    {
        base.ResetTool(backOrigin);
        animator.SetTrigger("Close");
    }    

    protected override void OnAwake()
    {
        type = ToolType.SunburnBalm;
        toolName = "SunburnBalm";
    }

    protected override void OnStart()
    {
        animator = transform.GetComponentInChildren<Animator>();
        raycastCheck = transform.GetComponentInChildren<RaycastCheck>();
        // Example: actionMax 5 gives 0.2 progress per hit.
        progressAdd = 1 / (float)actionMax;
    }
}
