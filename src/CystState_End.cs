/*
 * On leaving this state, calls PullOutComplete on the Beesting on the animator's GameObject.
 */
using UnityEngine;

public class CystState_End : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<Beesting>().PullOutComplete();
    }
}
