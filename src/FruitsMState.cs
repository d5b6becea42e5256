/*
 * Once per entry into the animator state, when layer 0 is in "Fruits" or "ExtraFruits" past
 * actionTime (0.3 by default) of its clip, this re-arms the fruit tool. It calls FruitsBackPos on
 * an Apple, or on an ExtraApple when no Apple is found.
 */
using UnityEngine;

public class FruitsMState : StateMachineBehaviour
{
    bool isAction;

    [SerializeField]
    float actionTime = 0.3f;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Reset on every entry, so the call repeats each time the state is entered.
        isAction = false;
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!isAction)
        {
            if (animator.GetCurrentAnimatorStateInfo(0).IsName("Fruits") || animator.GetCurrentAnimatorStateInfo(0).IsName("ExtraFruits"))
            {
                if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime > actionTime)
                {
                    isAction = true;
                    Apple apple = FindObjectOfType<Apple>();
                    if (apple != null)
                    {
                        apple.FruitsBackPos();
                    }
                    else
                    {
                        // Once an Apple completes, it is replaced by an ExtraApple on the same
                        // object, so later rounds land here.
                        ExtraApple exApple = FindObjectOfType<ExtraApple>();
                        if (exApple != null)
                        {
                            exApple.FruitsBackPos();
                        }
                    }
                }
            }
        }
    }
}
