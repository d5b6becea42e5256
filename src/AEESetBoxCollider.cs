/*
 * When the animal is configured with this effect's order, this overwrites the target box
 * collider's center and size with the serialized values.
 */
using UnityEngine;

public class AEESetBoxCollider : AnimalExtraEffect
{
    [SerializeField]
    private BoxCollider m_Target;
    [SerializeField]
    private Vector3 m_Center;
    [SerializeField]
    private Vector3 m_Size;

    protected override void EventConfigAnimal(int order)
    {
        if (order != m_Order)
        {
            return;
        }

        m_Target.center = m_Center;
        m_Target.size = m_Size;
    }
}
