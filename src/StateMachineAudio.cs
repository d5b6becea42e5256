/*
 * Lets an Animator state drive one Fabric event from the Inspector. On entering the state, it
 * applies m_EnterAction to m_EventName. On leaving, it applies m_ExitAction to the same name. A
 * single behaviour can therefore start a sound on entry and stop or fade it on exit. Nothing is
 * posted for Null.
 */
using UnityEngine;

public class StateMachineAudio : StateMachineBehaviour {
    /// <summary>
    /// Unity stores enum fields as numbers, and these two enums list the same actions in different
    /// orders. Reordering or inserting members changes what already configured states do.
    /// </summary>
    public enum EnterAction {
        Null,
        Play,
        FadeIn,
        Stop,
        FadeOut
    }

    public enum ExitAction {
        Null,
        Stop,
        FadeOut,
        Play,
        FadeIn
    }

    public EnterAction m_EnterAction;
    public ExitAction m_ExitAction;
    public string m_EventName;
	
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (FabricAudio.Instance != null)
        {
            switch (m_EnterAction)
            {
                case EnterAction.Play:
                    FabricAudio.Instance.Play(m_EventName);
                    break;

                case EnterAction.FadeIn:
                    FabricAudio.Instance.FadeIn(m_EventName);
                    break;

                case EnterAction.Stop:
                    FabricAudio.Instance.Stop(m_EventName);
                    break;

                case EnterAction.FadeOut:
                    FabricAudio.Instance.FadeOut(m_EventName);
                    break;

                // Null lands here and posts nothing.
                default:
                    break;
            }
        }
	}
	
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (FabricAudio.Instance != null)
        {
            switch (m_ExitAction)
            {
                case ExitAction.Stop:
                    FabricAudio.Instance.Stop(m_EventName);
                    break;

                case ExitAction.FadeOut:
                    FabricAudio.Instance.FadeOut(m_EventName);
                    break;

                case ExitAction.Play:
                    FabricAudio.Instance.Play(m_EventName);
                    break;

                case ExitAction.FadeIn:
                    FabricAudio.Instance.FadeIn(m_EventName);
                    break;

                default:
                    break;
            }
        }
	}
}
