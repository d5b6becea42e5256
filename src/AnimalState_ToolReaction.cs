/*
 * On entry, shows the happy reaction, clears pending happy reactions, stops look-at and resets
 * hint input listening; exit resets hint listening again.
 */
using UnityEngine;


public class AnimalState_ToolReaction : StateMachineBehaviour {
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		AnimalHappy.Instance.ToHappy();
        AnimalBase.Instance.ResetAllHappyReaction();
		AnimalLookAt.Instance.NotLookAt();
		// Idle is set to the opposite of EnterHappyIdle.
		animator.SetBool("Idle", !AnimalBase.Instance.EnterHappyIdle);
		HintListener.Instance.ResetListenUserInput();
		HintListener.Instance.isHinting = true;
	}

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		HintListener.Instance.ResetListenUserInput();
	}
}
