/*
 * Entering this state sets canHit to true on every active FleaTap in the scene.
 */
using UnityEngine;

public class FleaAnimation : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        FleaTap[] fleas = FindObjectsOfType<FleaTap>();
        for (int i = 0; i < fleas.Length; i++)
        {
            fleas[i].canHit = true;
        }
    }
}
