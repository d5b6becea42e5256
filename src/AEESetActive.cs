/*
 * Shows or hides the chosen object when the animal is configured with this effect's order.
 */
using UnityEngine;

public class AEESetActive : AnimalExtraEffect
{
    [SerializeField]
    private bool m_Active;
    [SerializeField]
    private GameObject m_Object;

    protected override void EventConfigAnimal(int order)
    {
        if (order != m_Order)
        {
            return;
        }

        m_Object.SetActive(m_Active);
    }
}
