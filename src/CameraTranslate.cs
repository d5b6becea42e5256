/*
 * Lets a touch drag that starts on this object's collider pan Camera.main along world X. EasyTouch
 * events drive it: TouchStart cancels running tweens, and TouchDown collects the strongest
 * horizontal drag among the frame's touches and moves the camera. TouchUp either springs the
 * camera back inside the rebound markers or lets an iTween value decay the last speed through
 * CameraAutoMove for inertia. The markers are child objects chosen by screen aspect.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class CameraTranslate : MonoBehaviour
{
    /// <summary>
    /// Counts the touches sampled in the current TouchDown round; it resets to 0 once
    /// gesture.touchCount samples have been taken.
    /// </summary>
    int count = 0;

    /// <summary>
    /// Holds the signed drag value with the largest magnitude seen in the current round.
    /// </summary>
    float max = 0;

    float cameraSpeed;

    float cameraLeftX;
    float cameraRightX;
    /// <summary>
    /// Left edge x minus camera x. The spring-back targets subtract or add it so that a screen
    /// edge, not the camera centre, lands on the rebound marker.
    /// </summary>
    float cameraHalfWidth;

    Transform camera;
    Transform leftMax;
    Transform rightMax;
    Transform leftRebound;
    Transform rightRebound;
    RaycastHit hit;

    /// <summary>
    /// Per-frame callback of the ValueTo started in On_TouchUp, and it receives the decaying speed.
    /// If a screen edge has passed a rebound marker, it starts a spring-back tween instead.
    /// Otherwise it moves by the clamped value and then clamps to the max markers.
    /// </summary>
    void CameraAutoMove(float value) {
        UpdateCameraBorder();
        // Left markers sit at larger x than right ones, which matches the clamp order below, so
        // overshoot on the left means the left edge exceeds leftRebound.
        if (cameraLeftX > leftRebound.position.x) {
            iTween.MoveTo(camera.gameObject, iTween.Hash("x", leftRebound.position.x - cameraHalfWidth,
                                                         "speed", 1,
                                                         "easetype", iTween.EaseType.easeOutCirc));
        }
        else if (cameraRightX < rightRebound.position.x) {
            iTween.MoveTo(camera.gameObject, iTween.Hash("x", rightRebound.position.x + cameraHalfWidth,
                                                         "speed", 1,
                                                         "easetype", iTween.EaseType.easeOutCirc));
        }
        else {
            cameraSpeed = Mathf.Clamp(value, -2, 2);
            if (cameraLeftX > leftRebound.position.x || cameraRightX < rightRebound.position.x) {
                cameraSpeed *= 0.1f;
            }
            camera.Translate(new Vector3(cameraSpeed, 0, 0), Space.World);
            // Mathf.Clamp takes rightMax as its minimum and leftMax as its maximum; for example,
            // rightMax.x = -5 and leftMax.x = 5 keep the camera x within [-5, 5].
            camera.position = new Vector3(Mathf.Clamp(camera.position.x, rightMax.position.x, leftMax.position.x), camera.position.y, camera.position.z);
        }
    }

    void UpdateCameraBorder() {
        // With z = 0 these points mark the screen edges only for an orthographic camera, which
        // this code assumes.
        cameraLeftX = Camera.main.ScreenToWorldPoint(Vector3.zero).x;
        cameraRightX = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;
        cameraHalfWidth = cameraLeftX - camera.position.x;
    }

    void On_TouchStart(Gesture gesture) {
        UpdateCameraBorder();
        Ray ray = Camera.main.ScreenPointToRay(gesture.position);
        // Only a touch that begins on this object's collider stops the inertia value tween and any
        // camera spring-back, so a new drag takes over at once.
        if (Physics.Raycast(ray, out hit)) {
            if (hit.collider.gameObject == gameObject) {
                iTween.Stop(gameObject);
                iTween.Stop(camera.gameObject);
            }
        }
    }

    void On_TouchDown(Gesture gesture) {
        Ray ray = Camera.main.ScreenPointToRay(gesture.position);

        // EasyTouch raises TouchDown once per finger, so samples are gathered until count reaches
        // touchCount and then applied once. For example, two fingers dragging -40 px and +100 px
        // on an 800 px screen give 0.15 and -0.375, so max ends at -0.375.
        if (count < gesture.touchCount) {
            if (Physics.Raycast(ray, out hit)) {
                if (hit.collider.gameObject == gameObject) {
                    // A drag to the left (negative deltaPosition.x) gives a positive value, and a
                    // drag across the full screen width gives ±3 before clamping.
                    float value = -3f * gesture.deltaPosition.x / Screen.width;
                    // The sample of largest magnitude wins, whichever its direction.
                    if (Mathf.Abs(value) > Mathf.Abs(max)) {
                        max = value;
                    }
                }
            }
            count++;
        }
        if (count > 0 && count >= gesture.touchCount) {
            UpdateCameraBorder();

            // Clamped to ±2 world units per frame, then cut to a tenth while an edge is already
            // past a rebound marker, which resists overscroll.
            cameraSpeed = Mathf.Clamp(max, -2, 2);
            if (cameraLeftX > leftRebound.position.x || cameraRightX < rightRebound.position.x) {
                cameraSpeed *= 0.1f;
            }
            camera.Translate(new Vector3(cameraSpeed, 0, 0), Space.World);
            camera.position = new Vector3(Mathf.Clamp(camera.position.x, rightMax.position.x, leftMax.position.x), camera.position.y, camera.position.z);
            // Cleared so the next round starts fresh.
            max = 0;
            count = 0;
        }
    }

    void On_TouchUp(Gesture gesture) {
        UpdateCameraBorder();
        if (cameraLeftX > leftRebound.position.x) {
            iTween.MoveTo(camera.gameObject, iTween.Hash("x", leftRebound.position.x - cameraHalfWidth,
                                                         "speed", 1,
                                                         "easetype", iTween.EaseType.easeOutCirc));
        }
        else if (cameraRightX < rightRebound.position.x) {
            iTween.MoveTo(camera.gameObject, iTween.Hash("x", rightRebound.position.x + cameraHalfWidth,
                                                         "speed", 1,
                                                         "easetype", iTween.EaseType.easeOutCirc));                                                   
        }
        else {
            // For inertia, iTween tweens from the last applied speed down to 0 and calls
            // CameraAutoMove on each update.
            iTween.ValueTo(gameObject, iTween.Hash("from", cameraSpeed,
                                                    "to", 0,
                                                    "speed", 2,
                                                    "onupdate", "CameraAutoMove",
                                                    "onupdatetarget", gameObject,
                                                    "onupdateparams", cameraSpeed,
                                                    "easetype", iTween.EaseType.easeOutCirc));
        }
    }

    void OnEnable() {
        // Handlers are subscribed only if ManagerWaitingRoom.CurrentAnimalNum is positive at
        // enable time; a count that turns positive later has no effect until the next enable.
        if (ManagerWaitingRoom.CurrentAnimalNum > 0) {
            EasyTouch.On_TouchStart += On_TouchStart;
            EasyTouch.On_TouchDown += On_TouchDown;
            EasyTouch.On_TouchUp += On_TouchUp;
        }
    }

    void OnDisable() {
        EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_TouchDown -= On_TouchDown;
        EasyTouch.On_TouchUp -= On_TouchUp;
    }

    void Start() {
        // Marker names end in "169" on 16:9 screens and "43" otherwise, for example LeftMax169 or
        // LeftRebound43.
        string ratio = ZalviRen.RR_ScreenState.GetScreenSize() == ZalviRen.RR_ScreenState.EScreenSize._16to9 ? "169" : "43";
        camera = Camera.main.transform;
        leftMax = transform.Find("LeftMax" + ratio);
        leftRebound = transform.Find("LeftRebound" + ratio);
        rightMax = transform.Find("RightMax" + ratio);
        rightRebound = transform.Find("RightRebound" + ratio);
        UpdateCameraBorder();
    }
}
