/*
 * When the elevator-up state ends, stores level 0 and the WaitingRoom scene name in GameLoading's
 * static fields, then loads the Loading scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class IntroShot2TreeHouseElevatorUp : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameLoading.level = 0;
        GameLoading.levelName = GameUtility.WaitingRoom;
        SceneManager.LoadScene("Loading");
    }
}
