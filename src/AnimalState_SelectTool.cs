/*
 * Re-enables tool picking on state entry, but only when the tool selector is already down.
 */
using UnityEngine;

public class AnimalState_SelectTool : StateMachineBehaviour {
	
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (ToolSelector.Instance.AlreadyDown) {
			ToolSelector.Instance.CanPickTool = true;
		}
	}
}
