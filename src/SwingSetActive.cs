/*
 * Keeps the scene object "Swing_GRP (1)" visible only while the AnimalOrder on this object reports
 * its animal inactive, by handling EventSetAnimalActive and inverting the flag.
 */
using UnityEngine;

/// <summary>
/// 隱藏場景
/// </summary>
public class SwingSetActive : MonoBehaviour
{
    GameObject m_Swing;
    AnimalOrder m_AnimalOrder;

    void EventSetAnimalActive(bool value)
    {
        m_Swing.SetActive(!value);
    }

    void OnEnable()
    {
        m_AnimalOrder = GetComponent<AnimalOrder>();
        m_AnimalOrder.EventSetAnimalActive += EventSetAnimalActive;
    }

    void OnDisable()
    {
        if (m_AnimalOrder != null)
        {
            m_AnimalOrder.EventSetAnimalActive -= EventSetAnimalActive;
        }
    }

    void Awake()
    {
        m_Swing = GameObject.Find("Swing_GRP (1)");
    }
}
