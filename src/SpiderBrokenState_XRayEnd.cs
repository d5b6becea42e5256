/*
 * Lets the player pick a tool again once this X-ray end state is entered.
 */
using UnityEngine;

public class SpiderBrokenState_XRayEnd : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ToolSelector.Instance.CanPickTool = true;
    }
}
