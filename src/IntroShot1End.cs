/*
 * Once layer 0 passes 96% of its normalized time, hides the skip button and starts a two-second
 * fade to dark, a single time. Leaving the state swaps to Shot2 through StopIntroShot1 and fades
 * back in over 0.5 seconds.
 */
using UnityEngine;

public class IntroShot1End : StateMachineBehaviour
{

    private bool isAction;
    private float exitTime = 0.96f;

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!isAction)
        {
            if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime > exitTime)
            {
                isAction = true;
                GameObject.Find("Canvas").transform.Find("But_SkipIntro").gameObject.SetActive(false);
                UI_Dark_Obj.Instance.FadeDark(2);
            }
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        IntroMenuMgr.Instance.StopIntroShot1(false);
        UI_Dark_Obj.Instance.FadeBright(0.5f);
    }
}
