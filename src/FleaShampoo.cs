/*
 * Runs a shampoo tool that clears flea markers under shampooParent by swiping. While an action
 * runs, each RaycastCheck hit on a marker strips its collider, shows its first child and adds a
 * fixed share of progress. The tool finishes once the remaining colliders drop to shampooMin, so
 * only completePer of the markers must be hit. TouchStart opens the bottle animation, while
 * release and completion close it. raycastCheck.check turns on when an action begins and off once
 * the tool is back at its origin.
 */
using HedgehogTeam.EasyTouch;
using UnityEngine;

public class FleaShampoo : SwipeTool {

    [SerializeField]
    private Transform shampooParent;
    [SerializeField]
    private float completePer = 0.8f;

    private RaycastCheck raycastCheck;
    private Animator animator;
    private int shampooMin;
    private float progressAdd;

    public override void ToolBackOriginPosComplete()
    {
        base.ToolBackOriginPosComplete();
        raycastCheck.check = false;
    }

    protected override void OnTool(Gesture gesture)
    {
        // Once the threshold is reached, further swipes do nothing.
        if (shampooParent.GetComponentsInChildren<Collider>().Length <= shampooMin)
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
            // DestroyImmediate removes the collider at once, so the marker can't be hit again and
            // the count checked below already excludes it in this same call; a deferred Destroy
            // would still be counted until the end of the frame.
            DestroyImmediate(raycastCheck.hitObject.GetComponent<Collider>());
            raycastCheck.hitObject.transform.GetChild(0).gameObject.SetActive(true);
            progressValue += progressAdd;
            StatusBar.Instance.SetProgress(type, progressValue);
            ToolAudio.FleaShampooApply();
            HintListener.Instance.ListenInput(this);
        }
        // The action ends, but the tool stays usable, when the animal no longer expects this tool
        // or the gesture has left the trigger area.
        if (!animal.CompareToTreatTool(type) || !IsTriggerToolTrigger(gesture))
        {
            ToolActionComplete();
            isActionComplete = true;
            animal.FollowTool();
            animator.SetBool("Flow", false);
        }
        if (shampooParent.GetComponentsInChildren<Collider>().Length <= shampooMin)
        {
            OnToolComplete();
            ToolAudio.FleaShampooStop();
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
        ToolAudio.FleaShampooStop();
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
        type = ToolType.FleaShampoo;
        toolName = "FleaShampoo";
    }

    protected override void OnStart()
    {
        // Example: with 10 markers and completePer 0.8, shampooMin = round(10 × 0.2) = 2 and
        // progressAdd = 1 / (10 − 2) = 0.125, so 8 hits bring progress to 1 exactly when
        // completion fires.
        shampooMin = Mathf.RoundToInt(shampooParent.GetComponentsInChildren<Collider>().Length * (1 - completePer));
        progressAdd = 1f / (shampooParent.GetComponentsInChildren<Collider>().Length - shampooMin);
        animator = transform.GetComponentInChildren<Animator>();
        raycastCheck = transform.GetComponentInChildren<RaycastCheck>();
    }

}
