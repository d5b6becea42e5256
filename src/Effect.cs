/*
 * Base class for effects: Action does nothing unless a subclass overrides it.
 */
using UnityEngine;

public class Effect : MonoBehaviour
{
    public virtual void Action()
    {
    }
}
