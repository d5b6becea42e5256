/*
 * Snail food built on the carrot behaviour, adding an Animator. Picking it up sets the PickUp
 * bool, and use fires the Eat trigger plus an owl bite sound 0.6 seconds later. Returning to
 * origin or resetting clears PickUp.
 */
using UnityEngine;

public class ExtraSnail : ExtraCarrot
{
    private Animator animator;

    protected override void OnTool(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        base.OnTool(gesture);
        // Eat fires after base.OnTool has already disabled the collider and scheduled the carrot's
        // bite sound.
        animator.SetTrigger("Eat");
        Invoke("EatSnailAudio", 0.6f);
    }

    protected override void TouchStart(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        animator.SetBool("PickUp", true);
        base.TouchStart(gesture);
    }

    public override void ToolBackOriginPosComplete()
    {
        base.ToolBackOriginPosComplete();
        animator.SetBool("PickUp", false);
    }

    public override void ResetTool(bool backOrigin = true)
    {
        base.ResetTool(backOrigin);
        animator.SetBool("PickUp", false);
    }

    private void EatSnailAudio()
    {
        AnimalAudio.OwlBiteSnail();
    }

    protected override void OnAwake()
    {
        type = ToolType.Snail;
        toolName = "Food";
    }

    protected override void OnStart()
    {
        animator = transform.GetComponentInChildren<Animator>();
        base.OnStart();
    }
}
