/*
 * Each frame, while working is true, copies the bound Transform's world position (on by default)
 * and, optionally, its rotation.
 */
using UnityEngine;

public class BindTransform : MonoBehaviour {

    [SerializeField] Transform bind;
    [SerializeField] bool rotation;
    [SerializeField] bool position = true;
    public bool working = true;


    void Update()
    {
        if (!working)
            return;
        if(position)
            transform.position = bind.position;
        if(rotation)
            transform.rotation = bind.rotation;
    }
}
