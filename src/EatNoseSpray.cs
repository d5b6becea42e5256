/*
 * Counts each entry into this animator state in one static total shared by all instances.
 */
using UnityEngine;

public class EatNoseSpray : StateMachineBehaviour
{
    public static int Count = 0;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Count += 1;
    }
}
