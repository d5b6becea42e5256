/*
 * An Effect whose Action destroys the assigned GameObject.
 */
using UnityEngine;

public class DestroyEffect : Effect
{
    [SerializeField]
    GameObject destroyObject;

    public override void Action()
    {
        Destroy(destroyObject);
    }
}
