/*
 * When the animator leaves this state, it unblocks hints, enables the X-ray button, marks the
 * selector as down and lets tools be picked. TreatTool.PickUpTool checks that flag. It then shows
 * the triggers and raises EventToolSelectorDownComplete.
 */
using UnityEngine;

public class ToolSelectorState_Down : StateMachineBehaviour
{

    // OnStateExit is called before OnStateExit is called on any state inside this state machine
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        HintListener.Instance.isStop = false;
        ToolSelector.Instance.OpenXRayButton();
        ToolSelector.Instance.AlreadyDown = true;
        ToolSelector.Instance.CanPickTool = true;
        SelectorTriggerMgr.Instance.ShowTrigger();
        if (ToolSelector.EventToolSelectorDownComplete != null)
        {
            ToolSelector.EventToolSelectorDownComplete();
        }
    }
}
