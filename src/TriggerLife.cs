/*
 * Counts down life on each DecreaseLife call, and below 1 removes only this component at once,
 * leaving its GameObject in place.
 */
using UnityEngine;

public class TriggerLife : MonoBehaviour
{
    public int life = 8;

    public void DecreaseLife()
    {
        life--;
        if (life < 1)
        {
            DestroyImmediate(this);
        }
    }
}
