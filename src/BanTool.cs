/*
 * Each entry into this animator state turns off tool picking through ToolSelector.
 */
using UnityEngine;

public class BanTool : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ToolSelector.Instance.CanPickTool = false;
    }
}
