/*
 * Deactivates each listed GameObject as soon as this component wakes.
 */
using UnityEngine;

public class DisableObject : MonoBehaviour
{
    [SerializeField]
    private GameObject[] m_Object;

    private void Awake()
    {
        for (int i = 0, imax = m_Object.Length; i < imax; i++)
        {
            m_Object[i].SetActive(false);
        }
    }
}
