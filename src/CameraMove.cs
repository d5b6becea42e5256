/*
 * Moves this object between three scene points found by name (CameraLocation1 to 3, taken as far,
 * mid and near) and turns it about Y, all through iTween. Start snaps Camera.main to the far
 * point. CameraZoom then eases to the mid point and, on arrival, fires the StatusIndicator
 * animation on Canvas_Office. CameraZoomNear, RotateCamera, CameraZoomBack and CameraRotateBack
 * are separate steps for zooming in, turning to the rotate angle, and going back. Of these, only
 * RotateCamera reports that it has finished, through the static event.
 */
using UnityEngine;
using System.Collections;

public class CameraMove : MonoBehaviour
{
    [SerializeField] iTween.EaseType easyType;
    [SerializeField] float time = 2.0f;
    [SerializeField] float rotatetime = 1.2f;
    [SerializeField] float rotate = -20;

    Transform farPoint;
    Transform midPoint;
    Transform nearPoint;

    public delegate void OnRotateCameraCompleteHandle();
    /// <summary>
    /// Static, so listeners need no reference to this component; RotateCameraComplete raises it
    /// when the turn tween ends.
    /// </summary>
    public static event OnRotateCameraCompleteHandle eventOnRotateCameraComplete;

    //放大镜效果 - 拉近镜头
    public void CameraZoomNear() {
        Hashtable hash = new Hashtable();
        hash.Add("position", nearPoint);
        hash.Add("time", rotatetime);
        hash.Add("easetype", iTween.EaseType.easeInQuint);
        iTween.MoveTo(gameObject, hash);
    }

    //镜头先向左旋转
    public void RotateCamera() {
        Hashtable hash = new Hashtable();
        hash.Add("Y", rotate);
        hash.Add("time", rotatetime);
        hash.Add("easetype", iTween.EaseType.easeInSine);
        // iTween calls RotateCameraComplete by name when the rotation ends, so renaming that
        // method silently breaks the event.
        hash.Add("oncomplete", "RotateCameraComplete");
        iTween.RotateTo(gameObject, hash);
    }
    void RotateCameraComplete() {
        if (eventOnRotateCameraComplete != null)
            eventOnRotateCameraComplete();
    }

    //镜头退回中点
    public void CameraZoomBack() {
        Hashtable hash = new Hashtable();
        hash.Add("position", midPoint);
        hash.Add("time", rotatetime);
        hash.Add("easetype", iTween.EaseType.easeOutSine);
        iTween.MoveTo(gameObject, hash);
    }

    //镜头回到原位
    public void CameraRotateBack() {
        Hashtable hash = new Hashtable();
        hash.Add("Y", 0);
        hash.Add("time", rotatetime);
        hash.Add("easetype", iTween.EaseType.easeOutQuart);
        iTween.RotateTo(gameObject, hash);
    }

    public void CameraZoom() {

        Hashtable hash = new Hashtable();
        hash.Add("position", midPoint);
        hash.Add("time", time);
        hash.Add("oncomplete", "CameraArrive");
        hash.Add("oncompletetarget", gameObject);
        hash.Add("easetype", easyType);
        iTween.MoveTo(gameObject, hash);
    }

    /// <summary>
    /// Callback named in CameraZoom's oncomplete. It does nothing if the canvas or indicator is
    /// missing, but it expects the indicator to carry an Animator.
    /// </summary>
    void CameraArrive() {

        //状态指示器引导
        GameObject go = GameObject.Find("Canvas_Office");
        if (go != null) {
            Transform t = go.transform.Find("StatusIndicator");
            if (t != null) {
                t.GetComponent<Animator>().SetTrigger("Action");
            }
        }

    }

    void Start() {
        farPoint = GameObject.Find("CameraLocation1").transform;
        midPoint = GameObject.Find("CameraLocation2").transform;
        nearPoint = GameObject.Find("CameraLocation3").transform;

        // Moves Camera.main, not necessarily this object, so CameraZoom's tween starts from the
        // far point only when this script sits on the main camera.
        Camera.main.transform.position = farPoint.position;
    }
}
