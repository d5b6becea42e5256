/*
 * Shows a sting that sinks as its cyst is treated and is then pulled out by an animation. Start
 * caches the animator, the "Sting_ForUnity" child and that child's starting local height. GoDown
 * scales that height, PullOut locks the sting and fires the "PullOut" trigger, and PullOutComplete
 * hides the sting and hint before raising the shared event.
 */
using UnityEngine;

public class Beesting : MonoBehaviour
{
    /// <summary>
    /// Static, so one subscription hears the completion of every sting.
    /// </summary>
    public static System.Action EventPullOutComplete;

    [SerializeField]
    private GameObject m_HintObject;
    [SerializeField]
    private Collider m_Collider;
    private Animator m_Animator;
    private Transform m_Beesting;
    private bool m_TreatComplete;
    private float m_BeestingPosHigh;

    public bool TreatComplete
    {
        get { return m_TreatComplete; }
    }

    public void PullOut()
    {
        m_TreatComplete = true;
        m_Collider.enabled = false;
        m_Animator.SetTrigger("PullOut");
    }

    public void GoDown(float per)
    {
        Vector3 pos = m_Beesting.localPosition;
        // A value of 1 keeps the starting height, 0.5 halves it, and 0 puts the sting at local y
        // 0.
        pos.y = per * m_BeestingPosHigh;
        m_Beesting.localPosition = pos;
    }

    public void PullOutComplete()
    {
        m_Beesting.gameObject.SetActive(false);
        m_HintObject.SetActive(false);
        if (EventPullOutComplete != null)
        {
            EventPullOutComplete();
        }
    }

    // Use this for initialization
    void Start()
    {
        m_Animator = GetComponent<Animator>();
        m_Beesting = transform.Find("Sting_ForUnity");
        m_BeestingPosHigh = m_Beesting.localPosition.y;
    }
}
