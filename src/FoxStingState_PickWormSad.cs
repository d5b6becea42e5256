using UnityEngine;

public class FoxStingState_PickWormSad : StateMachineBehaviour {
    // OnStateEnter is called before OnStateEnter is called on any state inside this state machine
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        AnimalLookAt.Instance.ResetLookAtImmediate();
        AnimalLookAt.Instance.m_ControlHead = false;
        AnimalLookAt.Instance.m_ControlEye = false;
    }

    // OnStateExit is called before OnStateExit is called on any state inside this state machine
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        AnimalLookAt.Instance.m_ControlHead = true;
        AnimalLookAt.Instance.m_ControlEye = true;
    }
}
