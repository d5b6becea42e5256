/*
 * On exit, finds the UI_Dark_Obj in the scene and loads the Credits scene through it.
 */
using UnityEngine;

public class CreditsTouchExit : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        FindObjectOfType<UI_Dark_Obj>().LoadScenes("Credits");
    }
}
