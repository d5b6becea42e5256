/*
 * Runs a nose spray that is placed on the animal and then pressed a set number of times. The
 * action starts when the tool is released over the trigger while the animal expects it, or held
 * there past autoReleaseTime. Starting it enables the binding components and sends the animal into
 * its spray animation. While actioning, each touch start sprays and adds 1/actionTimes to
 * progressValue. Update fills the status bar smoothly from preProgrssValue using the animal's
 * animation time, and completion comes when EatNoseSpray.Count reaches actionTimes.
 */
using HedgehogTeam.EasyTouch;
using UnityEngine;

public class NoseSpray : TreatTool {

    [SerializeField]
    private int actionTimes = 3;
    /// <summary>
    /// Not serialized, so it can only be changed in code.
    /// </summary>
    private float autoReleaseTime = 2f;

    private Animator animator;
    private float autoReleaseTimer;
    private float preProgrssValue;
    private float progressAdd;

    private void AutoRelease(Gesture gesture)
    {
        // The timer grows only across touch callbacks that meet every condition; any failing
        // callback resets it to zero, so the hold must be unbroken.
        if (isUse && !isActioning && isActionComplete && animal.CompareToTreatTool(type) && IsTriggerToolTrigger(gesture))
        {
            autoReleaseTimer += Time.deltaTime;
            if (autoReleaseTimer > autoReleaseTime)
                OnTool(gesture);
        }
        else
            autoReleaseTimer = 0; 
    }

    public override void ResetTool(bool backOrigin = true)
    {
        // backOrigin is ignored; the tool is always sent back.
        base.ResetTool(true);
        animal.ResetTrigger("EnterNoseSpray");
        transform.GetComponent<BindTransform>().working = false;
    }

    private void CheckComplete()
    {
        // EatNoseSpray.Count is a shared static counter, so it is cleared here to let the next use
        // start from zero.
        if (actionTimes <= EatNoseSpray.Count)
        {
            OnToolComplete();
            EatNoseSpray.Count = 0;
        }
    }

    private void OnTool(Gesture gesture)
    {
        ToolActionStart();
        transform.GetComponent<BindMesh>().working = true;
        transform.GetComponent<BindTransform>().working = true;
        animal.SetTrigger("EnterNoseSpray");
        HintListener.Instance.ListenInput(this);
        HintListener.Instance.ListenTap(this);
        animal.GetTrueTool();
        followSpeed = 1;
    }

    private void OnToolComplete()
    {
        ResetTool();
        animal.RemoveTreatTool(this);
        animal.CheckTreatComplete();
        animal.OnTreatToolComplete(this);
    }

    protected override bool DecideTouchStart(Gesture gesture)
    {
        // Before the action starts, returning true lets the base handle pick-up; once actioning,
        // every touch is a spray and false stops the base handling.
        if (!isActioning)
            return true;
        ToolAudio.NoseSprayApply();
        isTouchStart = true;
        animator.SetTrigger("Action");
        // If the spray animation is already playing, the animal repeats it instead of restarting
        // treatment. Either way, the old value is saved before adding so Update can interpolate
        // from it.
        if (animal.CheckCurrentAnimation(toolName))
        {
            animal.Repeat();
            preProgrssValue = progressValue;            
            progressValue += progressAdd;
        }
        else
        {
            animal.OnTreatTool(this);
            preProgrssValue = progressValue;
            progressValue += progressAdd;
        }
        HintListener.Instance.ListenTap(this);
        return false;
    }

    protected override bool DecideTouchDown(Gesture gesture)
    {
        // While actioning, dragging is refused so the attached spray stays in place.
        return !isActioning;
    }

    protected override bool DecideTouchUp(Gesture gesture)
    {
        // Once the action has started, releasing does nothing.
        if (isActioning)
            return false;
        if (animal.CompareToTreatTool(type) && IsTriggerToolTrigger(gesture))
        {
            OnTool(gesture);
            return false;
        }
        return base.DecideTouchUp(gesture);
    }

    protected override void TouchStart(Gesture gesture)
    {
        base.TouchStart(gesture);
        AutoRelease(gesture);
    }

    protected override void TouchDown(Gesture gesture)
    {
        switch (animal.state)
        {
            case AnimalState.Idel:
                break;
            case AnimalState.FollowWorry:
                EyeLookAtTool(gesture, animal, true);
                break;
            case AnimalState.Treat:
                EyeLookAtTool(gesture, animal, false);
                break;
            case AnimalState.Cure:
                EyeLookAtTool(gesture, animal, true);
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
        AutoRelease(gesture);
    }

    protected override void TouchUp(Gesture gesture)
    {
        base.TouchUp(gesture);
        AutoRelease(gesture);
    }

    private void Update()
    {
        if (isActioning)
            CheckComplete();
        if (animal.CheckCurrentAnimation(toolName))
            StatusBar.Instance.SetProgress(type, (preProgrssValue + animal.GetCurrentAnimationNormalizedTime(toolName) * progressAdd));
    }

    protected override void OnAwake()
    {
        type = ToolType.NoseSpray;
        toolName = "NoseSpray";
    }

    protected override void OnStart()
    {
        animator = transform.GetComponentInChildren<Animator>();
        transform.GetComponent<BindTransform>().working = false;
        progressAdd = 1 / (float)actionTimes;
    }
}
