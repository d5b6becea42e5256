using UnityEngine;

public class AnimalState_ExtraWater : StateMachineBehaviour {
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        // Unlike the food state there is no null check, so ExtraWater must exist in the scene.
        ExtraWater.Instance.PlayAction();
    }
}
