/*
 * Once layer 0 passes 99% of its clip, loads the IntroMenu scene through UI_Dark_Obj. The flag
 * stops repeat loads on later frames.
 */
using UnityEngine;

public class EndingAnimationEnd : StateMachineBehaviour
{
    bool isAction;

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!isAction)
        {
            if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.99f)
            {
                isAction = true;
                UI_Dark_Obj.Instance.LoadScenes("IntroMenu", true);
            }
        }
    }
}
