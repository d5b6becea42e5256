/*
 * Shrinks a cyst in four equal steps and lowers the Beesting on the same object in step with it.
 * Each TreatAction cuts the cyst's y scale by 0.25 and passes the new scale to Beesting.GoDown.
 * After the fourth call the cyst's renderer and collider are switched off.
 */
using UnityEngine;

public class Cyst : MonoBehaviour
{
    /// <summary>
    /// The sum of treat steps over all live cysts: each cyst adds 4 on Awake and removes 4 on
    /// OnDestroy, and treating leaves it unchanged.
    /// </summary>
    public static int Count = 0;

    [SerializeField]
    private Collider m_Collider;

    private Transform m_Cyst;
    private Beesting m_Beesting;
    private bool m_TreatComplete;
    private int m_TreatCount;
    private float m_CystTreatStep;
    private int m_TreatMax = 4;

    public void TreatAction()
    {
        if (m_TreatComplete) return;
        Vector3 scale = m_Cyst.localScale;
        scale.y = Mathf.Clamp(scale.y - m_CystTreatStep, 0, 1);
        m_Cyst.localScale = scale;
        m_Beesting.GoDown(scale.y);

        m_TreatCount--;
        if (m_TreatCount == 0)
        {
            m_TreatComplete = true;
            m_Cyst.GetComponentInChildren<Renderer>().enabled = false;
            m_Collider.enabled = false;
        }
    }

    void OnDestroy()
    {
        Count -= m_TreatMax;
    }

    void Awake()
    {
        Count += m_TreatMax;
    }

    // Use this for initialization
    void Start()
    {
        m_Cyst = transform.Find("Cyst_ForUnity");
        m_Beesting = GetComponent<Beesting>();

        m_CystTreatStep = 1f / m_TreatMax;
        m_TreatCount = m_TreatMax;
    }
}
