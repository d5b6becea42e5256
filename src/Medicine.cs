/*
 * Feeds medicine in three doses through the animal's animations. TouchDown dispatches on the
 * animal's state. In FollowWorry it makes the animal follow the bottle and turns raycast checking
 * on; in Treat it calls OnTool, which starts a dose when raycastCheck reports a hit and no dose is
 * playing. CheckToolComplete runs on touch down and up. After a dose clip ends it repeats, follows
 * again or resets the animal; after actionTimes doses it completes the tool. Update moves the
 * status bar with the feeding clip, starting at preProgrssValue.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class Medicine : TreatTool
{
    [SerializeField]
    private Transform tongue;

    /// <summary>
    /// Three doses, so each is worth a third of the progress.
    /// </summary>
    private int actionTimes = 3;
    private int actionCount;
    private bool isRepeat;
    private bool isComplete;
    private bool isEatComplete;

    /// <summary>
    /// Progress before the current dose; Update adds the clip's share on top of it.
    /// </summary>
    private float preProgrssValue;
    private float progressAdd;
    private Animator animator;
    private RaycastCheck raycastCheck;

    public override void ToolBackOriginPosComplete()
    {
        base.ToolBackOriginPosComplete();
        raycastCheck.check = false;
    }

    void CheckToolComplete(Gesture gesture)
    {
        // Example: when the second dose's clip reaches 0.99, actionCount is 2, below 3, so the
        // dose ends here and the next step is chosen.
        if (isActioning && actionCount < actionTimes && animal.CheckAnimationComplete(toolName, 0.99f))
        {
            isEatComplete = true;
            ToolActionComplete();

            // 動作循環
            if(raycastCheck.isHit && animal.CompareToTreatTool(type))
            {
                // Still hitting: the repeat animation starts, and isRepeat lets the next OnTool
                // count a repeat dose.
                animal.Repeat();
                isRepeat = true;

                HintListener.Instance.ListenAction(this);
            }
            else if (!raycastCheck.isHit && IsTriggerToolTrigger(gesture) && animal.CompareToTreatTool(type))
            {
                // Not hitting but still inside the tool trigger: the animal follows the medicine
                // again.
                animal.SetTrigger("FollowMedicine");

                HintListener.Instance.ListenAction(this);
            }
            else if (!IsTrigger(gesture))
            {
                // Outside the trigger: the follow trigger is cleared, the animal goes back to
                // following, and Flow is turned off.
                animal.ResetTrigger("FollowMedicine");
                animal.FollowTool();
                animator.SetBool("Flow", false);
                HintListener.Instance.ListenAction(this);
            }
        }

        // After the last dose the clip must still reach 0.99; isComplete keeps completion from
        // running twice.
        if (!isComplete && actionCount >= actionTimes && animal.CheckAnimationComplete(toolName, 0.99f))
        {
            OnToolComplete();
        }
    }

    void OnTool(Gesture gesture)
    {
        AnimalLookAt.Instance.ResetEyeLookAt(true);

        // 第一次
        if(!isActioning && !isRepeat)
        {
            // With no dose yet, the animal only follows the bottle when the touch is outside the
            // trigger or medicine is not its current treat tool.
            if (!IsTrigger(gesture) || !animal.CompareToTreatTool(type))
            {
                animal.ResetTrigger("FollowMedicine");
                animal.FollowTool();
                animator.SetBool("Flow", false);
            }
        }

        // 是否是第一次餵
        if (!isActioning && !isRepeat && !animal.CheckCurrentAnimation(toolName)
            && !animal.CheckCurrentAnimation(toolName + "Repeat"))
		{
			// A first dose starts only when neither the medicine clip nor its Repeat clip is
			// playing and the raycast hits. progressValue jumps a third at once, but the bar
			// follows the clip in Update because isEatComplete is now false.
			if ( raycastCheck.isHit )
			{
				isEatComplete = false;
				preProgrssValue = progressValue;
				progressValue += progressAdd;

				ToolActionStart();
				actionCount++;
				animal.OnTreatTool(this);
				ToolAudio.MedicineApply();

				HintListener.Instance.ListenInput(this);
			}
		}
        else if (!isActioning && isRepeat && animal.CheckCurrentAnimation(toolName + "Repeat")) //重複餵
        {
            // A repeat dose needs the Repeat clip to be playing; clearing isRepeat allows one
            // repeat for each finished dose.
            isEatComplete = false;
            preProgrssValue = progressValue;
            progressValue += progressAdd;

            ToolActionStart();
            actionCount++;
            animal.Repeat();
            isRepeat = false;

            HintListener.Instance.ListenInput(this);
        }
    }

    #region Touch Processing

    protected override bool DecideTouchUp(Gesture gesture)
    {
        // Release closes the bottle, stops flow and sound, and clears the animal's feeding
        // triggers so none fires after the finger lifts.
        ToolActionComplete();
        isActionComplete = true;
		animator.ResetTrigger("Open");
		animator.SetTrigger("Close");
		animator.SetBool("Flow", false);
        ToolAudio.MedicineStop();
        animal.ResetTrigger("FollowMedicine");
        animal.ResetTrigger("Repeat");
        animal.ResetTrigger(toolName);
        return base.DecideTouchUp(gesture);
    }

    protected override void TouchStart(Gesture gesture)
    {
        base.TouchStart(gesture);

        // The bottle opens only when medicine is the animal's current treatment tool.
        if (animal.CompareToTreatTool(type))
        {
            animator.ResetTrigger("Close");
            animator.SetBool("Flow", false);
            animator.SetTrigger("Open");

        }


    }

    void OnToolComplete()
    {
        actionCount++;
        isComplete = true;
        // Completion closes the bottle, sends the tool back and removes it from the animal's treat
        // list before the treat-complete checks run.
        animal.GetComponent<Animator>().SetBool("Idle", false);

        ToolAudio.MedicineStop();
        ToolActionComplete();
        ToolBackOriginPos(true);
		animator.ResetTrigger("Open");
		animator.SetTrigger("Close");
		animator.SetBool("Flow", false);
        animal.RemoveTreatTool(this);
        animal.CheckTreatComplete();
        animal.OnTreatToolComplete(this);
    }

    protected override void TouchDown(Gesture gesture)
    {
        switch(animal.state)
        {
            case AnimalState.Idel:
                break;
            case AnimalState.FollowWorry:
                
                EyeLookAtTool(gesture, animal, true);
                if (IsTriggerToolTrigger(gesture) && animal.CompareToTreatTool(type))
                {
                    AnimalLookAt.Instance.ResetEyeLookAt(true);
                    animator.SetBool("Flow", true);
                    // The pending PickWorry trigger is cleared while a worry clip plays, before
                    // the animal is switched to following the medicine.
                    if (animal.CheckCurrentAnimation(m_PickWorryAnim) || animal.CheckCurrentAnimation(m_FollowWorryAnim))
                    {
                        animal.ResetTrigger(m_PickWorryAnim);
                    }
                    animal.SetTrigger("FollowMedicine");
                    animal.GetTrueTool(true);
                    followSpeed = 1;
                    // Raycast checking stays on until the tool finishes returning to origin, when
                    // ToolBackOriginPosComplete turns it off.
                    raycastCheck.check = true;
                }

                break;
            case AnimalState.Treat:
                EyeLookAtTool(gesture, animal, false);
                OnTool(gesture);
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

        // Runs on every touch down, whatever the state.
        CheckToolComplete(gesture);
    }

    protected override void TouchUp(Gesture gesture)
    {
        CheckToolComplete(gesture);
        base.TouchUp(gesture);


        ToolActionComplete();
    }

    #endregion

    public override void ResetTool(bool returnOriginPos = true)
    {
        base.ResetTool(returnOriginPos);

        animator.SetTrigger("Close");
    }

    void Update()
    {
        // Example: with one dose done (1/3) and the clip at 0.5, the bar shows 1/3 + 0.5 * 1/3 =
        // 0.5.
        if (!isEatComplete && animal.CheckCurrentAnimation(toolName) && !animal.GetComponent<Animator>().IsInTransition(0))
        {
            StatusBar.Instance.SetProgress(type, preProgrssValue + animal.GetCurrentAnimationNormalizedTime(toolName) * progressAdd);
        }
    }

    protected override void OnAwake()
    {
        type = ToolType.Medicine;
        toolName = "Medicine";
    }

    protected override void OnStart()
    {
        animator = transform.GetComponentInChildren<Animator>();
        raycastCheck = transform.GetComponentInChildren<RaycastCheck>();

        progressAdd = 1f / actionTimes;
    }
}
