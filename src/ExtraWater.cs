/*
 * Water glass extra tool that is a lazily found static instance. Use only registers the glass with
 * the animal, and PlayAction then binds the mesh, opens the flow and starts the action. Update
 * maps the animal's Water animation time onto the glass level. It closes and empties the glass at
 * normalizedTimeEnd and completes at 0.99. Resetting closes the flow and refills the glass.
 */
using UnityEngine;

public class ExtraWater : ExtraTool
{
    private static ExtraWater m_Instance;

    public static ExtraWater Instance
    {
        get
        {
            if (!m_Instance)
            {
                m_Instance = FindObjectOfType<ExtraWater>();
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

    private WaterControl m_Water;
    private bool isReturn = false;
    [SerializeField]
    private float normalizedTimeStart = .2f;
    [SerializeField]
    private float normalizedTimeEnd = .9f;

    public void PlayAction()
    {
        transform.GetComponent<BindMesh>().working = true;
        m_Water.Open();
        ToolActionStart();
    }

    /// <summary>
    /// When another tool is picked, a pour in progress is finished instead of simply being reset.
    /// </summary>
    protected override void OnPickedOthers()
    {
        if (isActioning || isActionComplete)
            OnToolComplete();
        else
            ResetTool();
    }

    public override void ResetTool(bool backOrigin = true)
    {
        base.ResetTool();
        // Closes the flow, also when a pour is cut short, and refills the glass for the next use.
        m_Water.Close();
        m_Water.SetWaterHeight(1);
        GetComponent<Collider>().enabled = true;
    }

    /// <summary>
    /// Skips base.OnTool; the action starts later in PlayAction, not at release.
    /// </summary>
    protected override void OnTool(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        isReturn = false;
        GetComponent<Collider>().enabled = false;

        EyeLookAtTool(gesture, animal, false);
        animal.RemoveByebyeTool(this);
        animal.CheckByebyeComplete();
        animal.OnExtraTool(this);
        HintListener.Instance.ListenInput(this);
    }

    private void Update()
    {
        if (isActioning && animal.CheckCurrentAnimation(toolName))
        {
            float normalizedTime = animal.GetCurrentAnimationNormalizedTime(toolName);
            // Rescales the animation window to 0 to 1. With start 0.2 and end 0.9, time 0.55 gives
            // (0.55 − 0.2) / 0.7 = 0.5, so the level is 0.5. Before 0.2 the level stays 1, and
            // after 0.9 it is 0.
            float norTime = (normalizedTime - normalizedTimeStart) / (normalizedTimeEnd -normalizedTimeStart);
            m_Water.SetWaterHeight(1 - Mathf.Clamp(norTime, 0, 1));

            // isReturn makes this hand-back run once per use; OnTool clears it.
            if (!isReturn && animal.CheckAnimationComplete(toolName, normalizedTimeEnd))
            {
                isReturn = true;
                m_Water.Close();
                transform.GetComponent<BindMesh>().working = false;
                ResetToolNotComplete();
                m_Water.SetWaterHeight(0);
            }

            if (animal.CheckAnimationComplete(toolName, .99f))
            {
                OnToolComplete();
            }
        }
    }

    protected override void OnAwake()
    {
        type = ToolType.Water;
        toolName = "Water";
    }

    protected override void OnStart()
    {
        m_Water = transform.GetComponent<WaterControl>();
        m_Water.Close();
    }
}
