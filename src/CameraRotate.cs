/*
 * Spins this object about the world down axis at rotateSpeed degrees per second. A UI toggle
 * switches the spin, and the Text label names the next action.
 */
using UnityEngine;
using UnityEngine.UI;
public class CameraRotate : MonoBehaviour
{
    public float rotateSpeed;
    [SerializeField] Text text;
    private float startRotateSpeed;
    private bool isRotate = true;
    private void Start()
    {
        startRotateSpeed = rotateSpeed;
        // isRotate starts true, so this first toggle stops the spin and shows "Rotate".
        CtrlMainCameraRotate();
    }
    void Update()
    {
        RotateCamera();
    }

    //主摄像机旋转
    public void RotateCamera()
    {
        transform.RotateAround(transform.position, Vector3.down, Time.deltaTime * rotateSpeed);
    }

    public void CtrlMainCameraRotate()
    {
        isRotate = !isRotate;
        if (isRotate)
        {
            rotateSpeed = startRotateSpeed;
            text.text = "StopRotate";
        }
        else
        {
            rotateSpeed = 0;
            text.text = "Rotate";
        }
    }
}
