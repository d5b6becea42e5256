/*
 * Each entry into this animator state plays the tweezer sound through ToolAudio.
 */
using UnityEngine;

public class CystState_Pulling : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ToolAudio.TweezerApply();
    }
}
