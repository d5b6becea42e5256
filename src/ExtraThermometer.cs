/*
 * Thermometer tool that is a static instance from Awake until it is destroyed. ActionStart shows
 * both overlays and plays the Sick or Healthy reading, chosen by the public fever flag. ActionEnd
 * hides the overlays, returns the Animator to Neutral and stops the bind. isReset, cleared on use
 * and set on reset, decides whether ActionEnd also calls ResetToolNotComplete, and Update polls
 * for the animal's animation to finish.
 */
using UnityEngine;

public class ExtraThermometer : ExtraTool
{
    private static ExtraThermometer m_Instance;

    public static ExtraThermometer Instance
    {
        get
        {
            if (!m_Instance)
            {
                m_Instance = FindObjectOfType<ExtraThermometer>();
                return m_Instance;
            }
            else
                return m_Instance;
        }
        set { m_Instance = value; }
    }


    public bool fever;
    private bool isReset;
    private Animator animator;


    public void ActionStart()
    {
        animator.SetBool("Neutral", false);
        // Both overlays are shown for either result; the trigger picks which reading plays.
        transform.Find("D08_Thermometer/D08_Thermometer/D08_Thermometer_CTR/OverlayHealty").gameObject.SetActive(true);
        transform.Find("D08_Thermometer/D08_Thermometer/D08_Thermometer_CTR/OverlaySick").gameObject.SetActive(true);
        if (fever)
        {
            animator.SetTrigger("Sick");
            ToolAudio.ThermometerBad();
        }
        else
        {
            animator.SetTrigger("Healthy");
            ToolAudio.ThermometerGood();
        }
    }

    public void ActionEnd()
    {
        transform.Find("D08_Thermometer/D08_Thermometer/D08_Thermometer_CTR/OverlayHealty").gameObject.SetActive(false);
        transform.Find("D08_Thermometer/D08_Thermometer/D08_Thermometer_CTR/OverlaySick").gameObject.SetActive(false);
        animator.SetBool("Neutral", true);
        // Clears leftover triggers so that a later ActionStart begins from Neutral and not from a
        // queued reading.
        animator.ResetTrigger("Sick");
        animator.ResetTrigger("Healthy");
        animal.ResetTrigger(toolName);
        transform.GetComponent<BindMesh>().working = false;
        // Runs only after a use that has not been reset. During ResetTool isReset is already true,
        // so the ActionEnd called there does not start a second reset.
        if (!isReset)
        {
            ResetToolNotComplete();
        }

    }

    public override void ToolBackOriginPosComplete()
    {
        ToolActionComplete();
        base.ToolBackOriginPosComplete();
    }

    public override void ResetTool(bool backOrigin)
    {
        base.ResetTool();
        isReset = true;

        ActionEnd();
        GetComponent<Collider>().enabled = true;
    }

    protected override void OnTool(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        base.OnTool(gesture);
        isReset = false;
        GetComponent<Collider>().enabled = false;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    protected override void OnAwake()
    {
        type = ToolType.Thermometer;
        toolName = "Thermometer";
        Instance = this;
    }

    protected override void OnStart()
    {
        animator = transform.GetComponentInChildren<Animator>();
       transform.GetChild(0).localEulerAngles = new Vector3(0, 0, -56);
    }

    private void Update()
    {
        CheckActionComplete();
    }
}
