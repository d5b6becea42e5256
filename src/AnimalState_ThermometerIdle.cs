/*
 * Brackets the thermometer action with this Animator state: ActionStart runs on entering the state
 * and ActionEnd runs on leaving it.
 */
using UnityEngine;

public class AnimalState_ThermometerIdle : StateMachineBehaviour {
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ExtraThermometer.Instance.ActionStart();
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ExtraThermometer.Instance.ActionEnd();
    }
}
