using UnityEngine;

/// <summary>
/// Special eye configuration animal head, chest, eyes
/// </summary>
public class AnimalLookAtConfig : MonoBehaviour
{
    /// <summary>
    /// One override per tool type and happy state, applied while that tool is being touched.
    /// </summary>
    [System.Serializable]
    private struct LookConfig
    {
        //What tools to use
        public ToolType m_Type;

        //Determine the use part
        public bool m_ControlHead;
        public bool m_ControlChest;
        public bool m_ControlEye;

        /// <summary>
        /// Must match the animal's CompleteTreatTool result for this entry to apply.
        /// </summary>
        public bool m_HappyState;

        //Head, chest, eyes the center point of each movement
        [Range(0f, 1f)]
        public float m_HeadRotateRange;
        [Range(0f, 1f)]
        public float m_ChestRotateRange;
        [Range(0f, 1f)]
        public float m_EyeHRotateRange;
        [Range(0f, 1f)]
        public float m_EyeVRotateRange;
        [Range(0f, 1f)]
        public float m_EyeFlowSpeed;
    }

    [SerializeField]
    private LookConfig[] m_Config;

    //Initialize the use of component
    private bool m_InitControlHead;
    private bool m_InitControlChest;
    private bool m_InitControlEye;

    //Initialize the range of motion machine head, chest, eyes
    private float m_InitHeadRotateRange;
    private float m_InitChestRotateRange;
    private float m_InitEyeHRotateRange;
    private float m_InitEyeVRotateRange;
    private float m_InitEyeFlowSpeed;

    /// <summary>
    /// After use of tools
    /// </summary>
    /// <param name="tool">Tools</param>
    private void OnTouchStartTool(TreatTool tool)
    {
        int index = CheckHaveConfig(tool.type);

        // Tools without a matching entry restore the defaults, which clears any earlier override
        // still in place.
        if (index == -1)
        {
            ResetAnimalLookConfig();
            return;
        }

        LookConfig lookConfig = m_Config[index];

        // Kept in step with the state check inside CheckHaveConfig.
        if (lookConfig.m_HappyState != AnimalBase.Instance.CompleteTreatTool())
        {
            ResetAnimalLookConfig();
            return;
        }

        //Always use component
        AnimalLookAt.Instance.m_ControlHead = lookConfig.m_ControlHead;
        AnimalLookAt.Instance.m_ControlChest = lookConfig.m_ControlChest;
        AnimalLookAt.Instance.m_ControlEye = lookConfig.m_ControlEye;

        //Limit any movement
        if (lookConfig.m_ControlHead && lookConfig.m_HeadRotateRange.CompareTo(0f) > 0)
            AnimalLookAt.Instance.m_HeadRotateRange = lookConfig.m_HeadRotateRange;

        if (lookConfig.m_ControlChest && lookConfig.m_ChestRotateRange.CompareTo(0f) > 0)
            AnimalLookAt.Instance.m_ChestRotateRange = lookConfig.m_ChestRotateRange;

        if (lookConfig.m_ControlEye && lookConfig.m_EyeHRotateRange.CompareTo(0f) > 0)
            AnimalLookAt.Instance.m_EyeHRotateRange = lookConfig.m_EyeHRotateRange;

        if (lookConfig.m_ControlEye && lookConfig.m_EyeVRotateRange.CompareTo(0f) > 0)
            AnimalLookAt.Instance.m_EyeVRotateRange = lookConfig.m_EyeVRotateRange;

        //Limit the eyes around speed
        if (lookConfig.m_ControlEye&&lookConfig.m_EyeFlowSpeed.CompareTo(0f) > 0)
            AnimalLookAt.Instance.eyeFlowSpeed = lookConfig.m_EyeFlowSpeed;
    }

    //Restore the default configuration after the tool is released
    private void OnTouchUpTool(TreatTool tool)
    {
        // Tools without an entry leave the settings untouched on release. Any entry for the tool
        // counts, as the happy state may have changed during the drag.
        if (!System.Array.Exists(m_Config, config => config.m_Type == tool.type)) return;

        ResetAnimalLookConfig();
    }

    private void ResetAnimalLookConfig()
    {
        AnimalLookAt.Instance.m_ControlHead = m_InitControlHead;
        AnimalLookAt.Instance.m_ControlChest = m_InitControlChest;
        AnimalLookAt.Instance.m_ControlEye = m_InitControlEye;

        AnimalLookAt.Instance.m_HeadRotateRange = m_InitHeadRotateRange;
        AnimalLookAt.Instance.m_ChestRotateRange = m_InitChestRotateRange;
        AnimalLookAt.Instance.m_EyeHRotateRange = m_InitEyeHRotateRange;
        AnimalLookAt.Instance.m_EyeVRotateRange = m_InitEyeVRotateRange;
        AnimalLookAt.Instance.eyeFlowSpeed = m_InitEyeFlowSpeed;
    }

    private int CheckHaveConfig(ToolType type)
    {
        for (int i = 0, max = m_Config.Length; i < max; i++)
            if (m_Config[i].m_Type == type && m_Config[i].m_HappyState == AnimalBase.Instance.CompleteTreatTool())
                return i;

        return -1;
    }

    void OnEnable()
    {
        TreatTool.EventOnTouchStart += OnTouchStartTool;
        TreatTool.EventOnTouchUp += OnTouchUpTool;
    }

    void OnDisable()
    {
        TreatTool.EventOnTouchStart -= OnTouchStartTool;
        TreatTool.EventOnTouchUp -= OnTouchUpTool;
    }

	//If there is one need for special configuration, should Awake's Start in access to a default configuration
    void Awake()
    {
        m_InitControlHead = AnimalLookAt.Instance.m_ControlHead;
        m_InitControlChest = AnimalLookAt.Instance.m_ControlChest;
        m_InitControlEye = AnimalLookAt.Instance.m_ControlEye;

        m_InitHeadRotateRange = AnimalLookAt.Instance.m_HeadRotateRange;
        m_InitChestRotateRange = AnimalLookAt.Instance.m_ChestRotateRange;
        m_InitEyeHRotateRange = AnimalLookAt.Instance.m_EyeHRotateRange;
        m_InitEyeVRotateRange = AnimalLookAt.Instance.m_EyeVRotateRange;

        m_InitEyeFlowSpeed = AnimalLookAt.Instance.eyeFlowSpeed;
    }
}
