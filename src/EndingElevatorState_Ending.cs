/*
 * Calls FinishEndingAnimation a single time, once the animator state holding this behaviour passes
 * 99% of its normalized time.
 */
using UnityEngine;

public class EndingElevatorState_Ending : StateMachineBehaviour
{
    private bool m_Action;
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!m_Action && stateInfo.normalizedTime > 0.99f)
        {
            m_Action = true;
            EndingSceneManager.Instance.FinishEndingAnimation();
        }
    }
}
