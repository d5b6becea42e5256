/*
 * Keeps every collider under m_Animals, inactive ones included, disabled until a screen fade
 * finishes brightening, then enables them so animals can be touched. HideAnimalTrigger turns them
 * off again once an animal is picked. The static Instance is set in Awake, found by a scene search
 * if read earlier, and cleared on destroy.
 */
using UnityEngine;

public class AnimalTriggerManager : MonoBehaviour
{
    private static AnimalTriggerManager m_Instance;
    public static AnimalTriggerManager Instance
    {
        get
        {
            if (!m_Instance)
            {
                m_Instance = FindObjectOfType<AnimalTriggerManager>();
            }
            return m_Instance;
        }
        set
        {
            m_Instance = value;
        }
    }

    [SerializeField]
    private Transform m_Animals;

    private Collider[] m_Collider;

    public void ShowAnimalTrigger()
    {
        for (int i = 0, imax = m_Collider.Length; i < imax; i++)
        {
            m_Collider[i].enabled = true;
        }
    }
    public void HideAnimalTrigger()
    {
        for (int i = 0, imax = m_Collider.Length; i < imax; i++)
        {
            m_Collider[i].enabled = false;
        }
    }
    private void OnEnable()
    {
        UI_Dark_Obj.EventOnLight += ShowAnimalTrigger;
    }
    private void OnDisable()
    {
        UI_Dark_Obj.EventOnLight -= ShowAnimalTrigger;
    }
    private void OnDestroy()
    {
        Instance = null;
    }
    private void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        // Colliders are collected in Start, so ShowAnimalTrigger and HideAnimalTrigger need Start
        // to have run first.
        m_Collider = m_Animals.GetComponentsInChildren<Collider>(true);

        HideAnimalTrigger();
    }
}
