using UnityEngine;

public class AnimalState_ExtraFood : StateMachineBehaviour {
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		// The null check lets this state run in scenes without the extra food object.
		if(ExtraFood.Instance != null)
        	ExtraFood.Instance.EatFood();
    }
}
