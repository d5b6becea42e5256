/*
 * Cool pack tool whose child animator stays frozen at speed 0 until the pack is applied. Applying
 * turns off the collider, plays the "Action" animation with its sound and, 0.8 seconds later, runs
 * every configured Effect. Update then waits for the "Action" clip to pass 99% and for the
 * animal's animation to finish. It then completes, which resets the tool and notifies the animal.
 */
using UnityEngine;

public class CoolPack : DragDropTool
{
    [SerializeField]
    private Effect[] effect;

    private void ExtraEffect()
    {
        // An unassigned array is skipped, but each element must be non-null.
        if (effect != null)
        {
            for (int i = 0; i < effect.Length; ++i)
            {
                effect[i].Action();
            }
        }
    }

    Animator animator;

    /// <summary>
    /// The backOrigin argument is not passed on: the base always gets true, so the pack returns to
    /// its origin.
    /// </summary>
    public override void ResetTool(bool backOrigin = true)
    {
        base.ResetTool(true);

        // Sends the pack's animation back and makes it touchable again.
        animator.SetTrigger("ActionEnd");
        transform.GetComponent<Collider>().enabled = true;
    }

    protected override void OnTool(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        base.OnTool(gesture);

        transform.GetComponent<Collider>().enabled = false;
        animator.SetTrigger("Action");
        animator.speed = 1;
        ToolAudio.CoolPackApply();

        Invoke("ExtraEffect", 0.8f);
    }

    protected override void OnToolComplete()
    {
        ResetTool(true);
        animal.OnTreatToolComplete(this);
    }

    protected override void TouchStart(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        base.TouchStart(gesture);

        // Clears an unconsumed "ActionEnd" left from an earlier reset, so it does not carry over
        // into the new pick-up.
        animator.ResetTrigger("ActionEnd");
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

        if (isActioning)
        {
            if (!isActionComplete)
            {
                // Two stages: first the pack's own clip must reach 99%, then the animal's
                // animation is polled each frame.
                if (animator.GetCurrentAnimatorStateInfo(0).IsName("Action"))
                {
                    if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.99f)
                    {
                        isActionComplete = true;
                    }
                }
            }

            if (isActionComplete)
            {
                // Unlike the food tools, this check passes no tool name.
                if (animal.CheckAnimationComplete())
                {
                    OnToolComplete();
                }
            }
        }
    }

    protected override void OnAwake()
    {
        type = ToolType.CoolPack;
        toolName = "CoolPack";
    }

    protected override void OnStart()
    {
        animator = transform.GetComponentInChildren<Animator>();
        animator.speed = 0;
    }
}
