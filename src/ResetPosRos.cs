/*
 * Records the local position and rotation on Start, and ResetWork restores them; a ResetWork call
 * before Start applies zeros.
 */
using UnityEngine;

public class ResetPosRos : MonoBehaviour {

    Vector3 originPos;
    Vector3 originRos;


    public void ResetWork()
    {
        transform.localPosition = originPos;
        transform.localEulerAngles = originRos;
    }


    void Start () 
    {
        originPos = transform.localPosition;
        originRos = transform.localEulerAngles;
    }
    
}
