/*
 * Clears the ExtraToolComplete trigger when this Animator state is left.
 */
using UnityEngine;

public class SpiderColdState_WardrobeHappy : StateMachineBehaviour {
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		AnimalBase.Instance.ResetTrigger("ExtraToolComplete");
	}
}
