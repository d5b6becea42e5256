/*
 * Starts the tissue action on state entry and, when m_BeforeHandBack is set, sends the tissue back
 * once per entry partway through the clip.
 */
using UnityEngine;

public class AnimalState_Tissue : StateMachineBehaviour {
    [SerializeField] bool m_BeforeHandBack;
    [Range(0.0f, 1.0f)] [SerializeField] float m_BackTime;
    private bool m_Action;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ExtraTissue.Instance.PlayAction();
        m_Action = false;
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // With m_BackTime 0.6, the return fires at 60% of the clip, and m_Action blocks repeats
        // until the next entry.
        if (!m_BeforeHandBack || m_Action || stateInfo.normalizedTime < m_BackTime) return;
        ExtraTissue.Instance.BackToOriginPos();
        m_Action = true;
    }
}
