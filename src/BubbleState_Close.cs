using UnityEngine;

public class BubbleState_Close : StateMachineBehaviour {

    bool isAction;

   /// <summary>
   /// Calls the movie finish handler once, when the base layer passes 99% of its clip.
   /// </summary>
   override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!isAction)
        {
            if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.99f)
            {
                isAction = true;
                PlayMovie bubble = FindObjectOfType<PlayMovie>();
                if (bubble != null)
                {
                    bubble.OnFinishedMovie();
                }
            }
        }
    }
}
