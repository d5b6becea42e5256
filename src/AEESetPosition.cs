/*
 * Moves the target to a fixed world position when the animal is configured with this effect's
 * order.
 */
using UnityEngine;

public class AEESetPosition : AnimalExtraEffect
{
    [SerializeField]
    private Vector3 m_Position;
    [SerializeField]
    private Transform m_Target;

    protected override void EventConfigAnimal(int order)
    {
        if (order != m_Order)
        {
            return;
        }

        m_Target.position = m_Position;
    }
}
