/*
 * Drag-and-drop water treatment tool. Update refreshes the bar each frame. During the animal's
 * Water animation it lowers the glass level over the window from normalizedTimeStart to
 * normalizedTimeEnd and hands the tool back once the end is reached. At 0.99 it completes by
 * resetting, emptying the glass and reporting the treatment complete. Picking another tool during
 * use completes it at once.
 */
using UnityEngine;

public class Water : DragDropTool
{
    private WaterControl m_Water;
    private bool isReturn = false;
    [SerializeField]
    private float normalizedTimeStart = .2f;
    [SerializeField]
    private float normalizedTimeEnd = .9f;

    protected override void OnPickedOthers()
    {
        if (isActioning || isActionComplete)
        {
            OnToolComplete();
            // This two-argument SetWaterHeight is run as a coroutine, unlike the one-argument
            // setter used elsewhere.
            StartCoroutine(m_Water.SetWaterHeight(0, 1));
        }
        else
        {
            ResetTool();
        }
    }

    public override void ResetTool(bool backOrigin = true)
    {
        base.ResetTool();
        GetComponent<Collider>().enabled = true;
    }
    protected override void OnTool(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        base.OnTool(gesture);
        isReturn = false;
        GetComponent<Collider>().enabled = false;
    }

    protected override void OnToolComplete()
    {
        ResetTool();
        m_Water.SetWaterHeight(0);

        animal.OnTreatToolComplete(this);
    }

    protected override void TouchStart(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        base.TouchStart(gesture);
        AutoRelease(gesture);
    }

    protected override void TouchDown(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        base.TouchDown(gesture);
        AutoRelease(gesture);
    }

    protected override void TouchUp(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        base.TouchUp(gesture);
        AutoRelease(gesture);
    }

    private void Update()
    {
        SetBarProgressValue();
        if (isActioning && animal.CheckCurrentAnimation(toolName))
        {
            float normalizedTime = animal.GetCurrentAnimationNormalizedTime(toolName);
            // E.g. with 0.2 and 0.9, time 0.9 gives (0.9 − 0.2) / 0.7 = 1 and a level of 0. The
            // clamp keeps the level between 0 and 1 outside the window.
            float norTime = (normalizedTime - normalizedTimeStart) / (normalizedTimeEnd - normalizedTimeStart);
            m_Water.SetWaterHeight(1 - Mathf.Clamp(norTime, 0, 1));

            // Runs once per use; OnTool clears isReturn. Unlike ExtraWater, it leaves the level to
            // the per-frame mapping.
            if (!isReturn && animal.CheckAnimationComplete(toolName, normalizedTimeEnd))
            {
                isReturn = true;
                transform.GetComponent<BindMesh>().working = false;
                ResetToolNotComplete();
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
    }
}
