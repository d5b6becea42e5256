/*
 * On Start, spawns a copy of copyObject as a child of this object, at local zero position,
 * identity rotation and unit scale.
 */
using UnityEngine;

public class CopyObjectInTransform : MonoBehaviour
{
    [SerializeField] GameObject copyObject;

    void Start()
    {
        Transform t = Instantiate(copyObject).transform;
        t.parent = transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
    }
}
