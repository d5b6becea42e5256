/*
 * Starts the button-glow sound when the animator enters the state that uses this behaviour and
 * stops it when the animator leaves that state.
 */
using UnityEngine;

public class ToolSelectorButtonGlowState : StateMachineBehaviour
{
    // OnStateEnter is called before OnStateEnter is called on any state inside this state machine
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        OfficeAudioManager.Instance.PlayButtonGlow();
    }

    // OnStateExit is called before OnStateExit is called on any state inside this state machine
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        OfficeAudioManager.Instance.StopButtonGlow();
    }

}
