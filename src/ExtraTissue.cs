/*
 * Tissue tool that is a static instance from Awake until it is destroyed. PlayAction fires the
 * Action animation with its sound. BackToOriginPos and ResetTool each play ReOut at most once per
 * use, guarded by m_ReOuted. Each then waits 0.01 seconds in a coroutine before resetting, the
 * first without completion and the second fully. Use clears the guard and disables the collider.
 */
using UnityEngine;
using System.Collections;

public class ExtraTissue : ExtraTool
{
    private static ExtraTissue m_Instance;

    public static ExtraTissue Instance
    {
        get
        {
            if (!m_Instance)
            {
                m_Instance = FindObjectOfType<ExtraTissue>();
                return m_Instance;
            }
            else
                return m_Instance;
        }
        set
        {
            m_Instance = value;
        }
    }

    private Animator m_Animator;
    private bool m_ReOuted;

    public void BackToOriginPos()
    {
        if (!m_ReOuted)
        {
            m_Animator.Play("ReOut");
            m_ReOuted = true;
        }
        // Started by name; the coroutine waits 0.01 seconds before ResetToolNotComplete.
        StartCoroutine("ResetTissueNotComplete");
    }

    public void PlayAction()
    {
        m_Animator.SetTrigger("Action");
        ToolAudio.TissueApply();
    }

    public override void ResetTool(bool backOrigin)
    {
        // Resets once here and again in ResetTissue after 0.01 seconds, re-enabling the collider
        // each time.
        base.ResetTool();
        GetComponent<Collider>().enabled = true;
        if (!m_ReOuted)
        {
            m_Animator.Play("ReOut");
            m_ReOuted = true;
        }
        StartCoroutine("ResetTissue");
    }

    private IEnumerator ResetTissueNotComplete()
    {
        yield return new WaitForSeconds(.01f);
        ResetToolNotComplete();
    }

    private IEnumerator ResetTissue()
    {
        yield return new WaitForSeconds(.01f);
        base.ResetTool();
        GetComponent<Collider>().enabled = true;
    }

    protected override void OnTool(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        base.OnTool(gesture);
        // Lets the next return or reset play ReOut again.
        m_ReOuted = false;
        GetComponent<Collider>().enabled = false;
    }

    protected override void OnToolComplete()
    {
        ToolActionComplete();
        base.OnToolComplete();
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    protected override void OnAwake()
    {
        type = ToolType.Tissue;
        toolName = "Tissue";
        Instance = this;
    }

    protected override void OnStart()
    {
        m_Animator = GetComponentInChildren<Animator>();
        // Moves the box child onto this tool's parent so it no longer follows this transform.
        transform.Find("D12_Tissue/D12_Tissue_Box").parent = transform.parent;
    }
}
