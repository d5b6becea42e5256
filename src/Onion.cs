/*
 * Runs an onion tool where each accepted swipe that hits a cyst calls that cyst's TreatAction and
 * adds an equal share of progress. The number of swipes needed is read from the static Cyst.Count
 * at start, and the tool completes on the swipe that reaches it. Child particle systems play from
 * touch start until release or completion.
 */
using HedgehogTeam.EasyTouch;
using UnityEngine;

public class Onion : SwipeTool
{

    private int m_ActionMax;
    private int m_ActionTime;
    private float m_ProgressAdd;
    private RaycastHit hit;
    private ParticleSystem[] m_Particle;

    private void SetParticleEmission(bool value)
    {
        if (value)
            for (int i = 0, Max = m_Particle.Length; i < Max; i++)
                m_Particle[i].Play();
        else
            for (int i = 0, Max = m_Particle.Length; i < Max; i++)
                m_Particle[i].Stop();
    }

    protected override void OnTool(Gesture gesture)
    {
        if (m_ActionMax == m_ActionTime)
            return;
        // IsOnceSwipe fills hit through ref, and the cyst is looked up from the hit transform's
        // parents.
        if (IsOnceSwipe(gesture, ref hit))
        {
            progressValue += m_ProgressAdd;   
            StatusBar.Instance.SetProgress(type, progressValue);     
            m_ActionTime += 1;
            hit.transform.GetComponentInParent<Cyst>().TreatAction();
            HintListener.Instance.ListenInput(this);
            if (!isActioning)
            {
                animal.OnTreatTool(this);
            }
            ToolActionStart();
            ToolAudio.OnionApply();
        }
        // This is checked after the increment, so completion fires in the same call as the final
        // swipe.
        if (m_ActionMax == m_ActionTime)
            OnToolComplete();
    }

    protected override void OnToolComplete()
    {
        animal.ResetTrigger("FollowWorry");
        SetParticleEmission(false);
        base.OnToolComplete();
    }

    protected override bool DecideTouchUp(Gesture gesture)
    {
        SetParticleEmission(false);
        return base.DecideTouchUp(gesture);
    }

    protected override void TouchStart(Gesture gesture)
    {
        base.TouchStart(gesture);
        SetParticleEmission(true);     
    }

    protected override void OnAwake()
    {
        type = ToolType.Onion;
        toolName = "Onion";
    }

    protected override void OnStart()
    {
        m_ActionTime = 0;
        // Cyst.Count is read once at start. Example: 4 cysts give 0.25 progress per swipe.
        m_ActionMax = Cyst.Count;
        m_ProgressAdd = 1 / (float)m_ActionMax;
        m_Particle = GetComponentsInChildren<ParticleSystem>();
    }

}
