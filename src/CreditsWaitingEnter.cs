/*
 * Each entry into this animator state calls SetCreditsButton on the IntroMenuMgr instance.
 */
using UnityEngine;

public class CreditsWaitingEnter : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        IntroMenuMgr.Instance.SetCreditsButton();
    }
}
