/*
 * Plays a loading animation in step with loading progress and sets the main camera's field of view
 * from the screen aspect. The handler is added to GameLoading.EventLoading on enable and removed
 * on both disable and destroy, so a disabled or destroyed object gets no further progress calls.
 */
using ZalviRen;
using UnityEngine;

public class LoadingAnimatorCtrl : MonoBehaviour {
    Animator animator;

    public LoadingAnimatorCtrl() {
    }

    private void OnEnable() {
        animator = this.GetComponent<Animator>();
        GameLoading.EventLoading += PlayAnimation;
    }

    private void Start() {
        // A 16:9 screen gets a field of view of 30; every other size falls to the "43" branch and
        // gets 35.
        string str = RR_ScreenState.GetScreenSize() == RR_ScreenState.EScreenSize._16to9 ? "169" : "43";
        if (str == "169") {
            Camera.main.fieldOfView = 30f;
        }
        else if (str == "43") {
            Camera.main.fieldOfView = 35f;
        }
    }

    private void PlayAnimation(int progress) {
        // Progress is taken as a percentage and used as normalized time: 50 plays the state from
        // its midpoint (0.5) on layer 0.
        animator.Play("SickLoading", 0, progress / 100f);
    }

    private void OnDisable() {
        GameLoading.EventLoading -= PlayAnimation;
    }

    private void OnDestroy() {
        GameLoading.EventLoading -= PlayAnimation;
    }
}
