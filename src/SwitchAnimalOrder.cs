/*
 * The attached Button calls SwitchOrder on every AnimalOrder found when Awake ran; objects created
 * later are not included.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwitchAnimalOrder : MonoBehaviour
{
    AnimalOrder[] m_Animal;

    void SwitchOrder()
    {
        for (int i = 0, max = m_Animal.Length; i < max; i++)
        {
            m_Animal[i].SwitchOrder();
        }
    }

    void Awake()
    {
        m_Animal = FindObjectsOfType<AnimalOrder>();
        GetComponent<Button>().onClick.AddListener(SwitchOrder);
    }
}
