/*
 * Runs a needle tool applied by discrete swipes. Each swipe accepted by IsOnceSwipe adds
 * 1/actionTime to progress and advances actionIndex. The separate actionAnimator clip plays only
 * up to the matching fraction of its length and is then paused. Update keeps this gating going
 * while the animal is in a treatment state. After the last swipe, Update waits for the clip to
 * pass 0.99 normalized time before completing. animator drives the needle's own pick-up, action
 * and put-down triggers.
 */
using HedgehogTeam.EasyTouch;
using UnityEngine;

public class Needle : SwipeTool {

    [SerializeField]
    private GameObject cure_Grp;
    [SerializeField]
    private Animator actionAnimator;
    /// <summary>
    /// Number of swipes needed to finish; it also sets how many slices the clip is split into.
    /// </summary>
    [SerializeField]
    private int actionTime = 9;

    private Animator animator;
    private float progressAdd;
    private int actionIndex;
    private float actionStepLength;

    public override void ResetTool(bool backOrigin = true)
    {
        base.ResetTool(backOrigin);
        animator.SetTrigger("PickDown");
    }

    private void ToolHealPlayAnimation()
    {
        // Example: actionTime 9 gives a step of about 0.111, so after 3 swipes the clip plays
        // until normalized time 0.333 and then freezes at speed 0 until the next swipe.
        if (actionAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime < actionStepLength * actionIndex)
            actionAnimator.speed = 1;
        else
            actionAnimator.speed = 0;
    }

    private void CheckToolComplete()
    {
        // Completion waits for the clip to finish rather than firing on the last swipe, so the
        // final slice plays out; speed is restored to 1 first.
        if (actionAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.99f)
        {
            actionAnimator.speed = 1;
            OnToolComplete();
        }
    }

    protected override void OnTool(Gesture gesture)
    {
        // After the final swipe, more swipes are ignored while the clip finishes.
        if (actionIndex == actionTime)
            return;
        if (!isActioning)
        {
            animator.SetTrigger("Action");
        }
        if (IsOnceSwipe(gesture))
        {
            progressValue += progressAdd;
            StatusBar.Instance.SetProgress(type, progressValue);
            ToolAudio.NeedleApply();
            HintListener.Instance.ListenInput(this);
            actionIndex += 1;
            ToolHealPlayAnimation();
            cure_Grp.SetActive(true);
            if (!isActioning)
            {
                animal.OnTreatTool(this);
                animator.ResetTrigger("Action");
            }
            ToolActionStart();
        }
    }

    protected override void OnToolComplete()
    {
        animator.SetTrigger("PickDown");
        base.OnToolComplete();
    }

    protected override bool DecideTouchUp(Gesture gesture)
    {
        animator.ResetTrigger("Action");
        animator.SetTrigger("PickDown");
        // If all swipes are done but the clip hasn't completed yet, releasing sends the tool home
        // and returns false, skipping the base release handling.
        if (actionIndex == actionTime && !isComplete)
        {
            ToolBackOriginPos(true);
            return false;
        }
        return base.DecideTouchUp(gesture);
    }

    protected override void TouchStart(Gesture gesture)
    {
        animator.SetTrigger("PickUp");
        base.TouchStart(gesture);
    }

    private void Update()
    {
        switch (animal.state)
        {
            case AnimalState.Idel:
            case AnimalState.FollowWorry:
            case AnimalState.Treat:
            case AnimalState.Cure:
                if (actionIndex != 0)
                    ToolHealPlayAnimation();
                break;
        }
        // isComplete is set by the base OnToolComplete, so this per-frame check stops after
        // completion fires once.
        if (!isComplete && actionIndex == actionTime)
            CheckToolComplete();
    }


    protected override void OnAwake()
    {
        type = ToolType.Needle;
        toolName = "Needle";
    }

    protected override void OnStart()
    {
        animator = GetComponentInChildren<Animator>();
        cure_Grp.SetActive(false);
        // The clip starts paused and only advances as swipes raise the allowed fraction.
        actionAnimator.speed = 0;
        actionStepLength = 1 / (float)actionTime;
        progressAdd = 1 / (float)actionTime;
    }
}
