/*
 * Calls HedgehogBee's Byebye when its Animator state is entered.
 */
using UnityEngine;

public class HedgehogStingState_WaveGoodbye : StateMachineBehaviour {
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        HedgehogBee.Instance.Byebye();
    }
}
