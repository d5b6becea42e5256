/*
 * Each exit from this animator state calls AutoScroll on the WardrobeSwipeControl instance.
 */
using UnityEngine;

public class WardrobeClothingOpen : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        WardrobeSwipeControl.Instance.AutoScroll();
    }
}
