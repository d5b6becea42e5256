/*
 * An Effect whose Action fires a named trigger, by default "Action", on the assigned Animator.
 */
using UnityEngine;

public class AnimationEffect : Effect
{
    [SerializeField]
    Animator animator;
    [SerializeField]
    string triggerName = "Action";

    public override void Action()
    {
        animator.SetTrigger(triggerName);
    }
}
