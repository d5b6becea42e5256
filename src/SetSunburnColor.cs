/*
 * Base for the sunburn recolouring parts: Start splits a total change of 0.7 evenly over count
 * calls, then runs the subclass OnStart.
 */
using UnityEngine;

public class SetSunburnColor : MonoBehaviour
{
    private const float baseValue = 0.7f;

    protected float reducesValue;

    [SerializeField]
    protected int count = 3;

    public virtual void DecreaseColor() {}

    protected virtual void OnStart() {}

    void Start()
    {
        // Example: count 3 gives about 0.233 per call; this uses the serialized count as it stands
        // at Start.
        reducesValue = baseValue / count;
        OnStart();
    }
}
