/*
 * Base class for order-bound animal effects. While enabled, it subscribes to the AnimalOrder on
 * the same GameObject and passes each configured order to the overridable handler, which
 * subclasses filter by m_Order.
 */
using UnityEngine;

public class AnimalExtraEffect : MonoBehaviour
{
    [SerializeField]
    protected int m_Order;

    private AnimalOrder m_AnimalOrder;

    protected virtual void EventConfigAnimal(int order)
    {

    }
    //////////////////////////////Monobehaviour
    private void OnEnable()
    {
        // Needs an AnimalOrder on the same GameObject.
        m_AnimalOrder = GetComponent<AnimalOrder>();
        m_AnimalOrder.EventConfigAnimal += EventConfigAnimal;
    }
    private void OnDisable()
    {
        if (m_AnimalOrder != null)
        {
            m_AnimalOrder.EventConfigAnimal -= EventConfigAnimal;
        }
    }
}
