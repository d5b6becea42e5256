/*
 * Shows the assigned RenderTexture on this object's material at start.
 */
using UnityEngine;


public class XRayScreen : MonoBehaviour
{
    public RenderTexture rt;

    void Start()
    {
        transform.GetComponent<Renderer>().material.mainTexture = rt;
    }
}
