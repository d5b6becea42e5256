/*
 * Base for food tools, with two effects set in the inspector. Disable hides the first child,
 * either at once or after m_DelayEatTime. Bind switches a BindMesh on during use and off on
 * completion. A single static instance is found lazily, and subclasses can overwrite it.
 */
using UnityEngine;

public class ExtraFood : ExtraTool
{
    enum Effect { Disable, Bind }

    private static ExtraFood m_Instance;
    [SerializeField]
    private Effect m_Effect;
    [SerializeField]
    private float m_DelayEatTime;

    /// <summary>
    /// Searches the scene only when the cached value is missing or destroyed; Unity's bool check on
    /// objects treats destroyed ones as null.
    /// </summary>
    public static ExtraFood Instance
    {
        get
        {
            if (!m_Instance)
            {
                m_Instance = FindObjectOfType<ExtraFood>();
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

    protected virtual void EatAudio()
    {
    }

    public void EatFood()
    {
        // Only the Disable effect hides the food here; with Bind this call does nothing.
        if (m_Effect != Effect.Disable)
            return;

        // A delay of exactly 0 hides the food at once. A value such as 0.5 schedules the hide 0.5
        // seconds later, and completion can still cancel it.
        if(m_DelayEatTime == 0)
        {
            InvokeEatFood();
        }
        else
        {
            Invoke("InvokeEatFood", m_DelayEatTime);
        }
    }

    private void InvokeEatFood()
    {
        transform.GetChild(0).gameObject.SetActive(false);
        EatAudio();
    }

    protected override void OnToolComplete()
    {
        base.OnToolComplete();
        switch (m_Effect)
        {
            case Effect.Disable:
                // Cancels a pending delayed eat, then hides the food at once.
                CancelInvoke("InvokeEatFood");
                transform.GetChild(0).gameObject.SetActive(false);
                break;
            case Effect.Bind:
                GetComponent<BindMesh>().working = false;
                break;
        }
    }

    protected override void OnTool(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        base.OnTool(gesture);
        transform.GetComponent<Collider>().enabled = false;
        switch (m_Effect)
        {
            case Effect.Disable:
                break;
            case Effect.Bind:
                GetComponent<BindMesh>().working = true;
                break;
        }
    }
}
