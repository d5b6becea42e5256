/*
 * On entering its Animator state, plays the Inspector-set clip on the chosen source index, and
 * skips this when no AnimalStateMachineAudio exists.
 */
using UnityEngine;

public class AnimalState_AnimationAudio : StateMachineBehaviour {
    [SerializeField]
    AudioClip clip;
    [SerializeField]
    bool loop;
    [SerializeField]
    int index;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(AnimalStateMachineAudio.Instance != null)
            AnimalStateMachineAudio.Instance.Play(clip, loop, index);
    }
}
