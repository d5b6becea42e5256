using UnityEngine;

public class AnimalState_Show : StateMachineBehaviour {
    // OnStateExit is called before OnStateExit is called on any state inside this state machine
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        // Only scenes that hold a PlayMovie open the bubble and start the movie when the show
        // state ends.
        PlayMovie playMovie = FindObjectOfType<PlayMovie>();

        if (playMovie != null)
        {
            OfficeAudioManager.Instance.PlayBubble();
            playMovie.GetComponent<Animator>().Play("Open");
            playMovie.Play();
            // The tap collider is hidden while the movie plays.
            SkipMovie.Instance.ShowTapCollider(false);
        }
    }
}
