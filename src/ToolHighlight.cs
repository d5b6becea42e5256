/*
 * A singleton highlight that LightOn places on a tool's slot, starting its "Action" animation. Any
 * tool pick turns the animation off through TreatTool.EventOnTouchStart. Instance is found lazily
 * if Awake has not run yet. m_Animator is assigned only in Start, so LightOn and LightOff need
 * Start to have run.
 */
using UnityEngine;

public class ToolHighlight : MonoBehaviour
{
    [SerializeField] private Transform m_HighLight;
    Animator m_Animator;

    static ToolHighlight m_Instance;
    public static ToolHighlight Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = GameObject.FindObjectOfType<ToolHighlight>();
            }
            return m_Instance;
        }
        set { m_Instance = value; }
    }

    public void LightOn(Transform tool)
    {
        // The highlight is parented to the tool's slot rather than the tool, so it stays behind
        // when the tool is lifted.
        m_HighLight.parent = tool.parent;
        m_HighLight.localPosition = new Vector3(0, 0, -0.03f);
        m_Animator.SetBool("Action", true);

    }
    public void LightOff(TreatTool tool)
    {
        m_Animator.SetBool("Action", false);
    }
    void OnEnable()
    {
        // Subscribing while enabled means a disabled highlight does not react to picks.
        TreatTool.EventOnTouchStart += LightOff;
    }
    void OnDisable()
    {
        TreatTool.EventOnTouchStart -= LightOff;
    }
    void OnDestroy()
    {
        Instance = null;
    }

    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        m_Animator = m_HighLight.GetComponent<Animator>();
    }
}
