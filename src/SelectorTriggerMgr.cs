/*
 * A singleton that switches the colliders of the wardrobe selector and of every TreatTool on or
 * off together. Start collects them once and disables them all. Other scripts then call
 * ShowTrigger to allow selection and HideTrigger to block it.
 */
using UnityEngine;

public class SelectorTriggerMgr : MonoBehaviour
{
    #region Instance
    static SelectorTriggerMgr m_Instance;
    public static SelectorTriggerMgr Instance {
        get {
            if (m_Instance == null) {
                m_Instance = FindObjectOfType<SelectorTriggerMgr>();
            }
            return m_Instance;
        }
        set { m_Instance = value; }
    }
    #endregion
    //衣柜滑动的trigger
    Collider[] m_WardrobeSelectorCollider;

    Collider[] m_ToolCollder;

    public void ShowTrigger() {
        // The wardrobe colliders are optional, but the tool array exists only after Start, so both
        // methods expect Start to have run.
        if (m_WardrobeSelectorCollider != null) {
            for (int i = 0,length = m_WardrobeSelectorCollider.Length; i < length; i++) {
                m_WardrobeSelectorCollider[i].enabled = true;
            }
        }

        for(int i =0,length = m_ToolCollder.Length;i < length; i++) {
            m_ToolCollder[i].enabled = true;
        }
    }

    public void HideTrigger() {
        if (m_WardrobeSelectorCollider != null) {
            for (int i = 0,length = m_WardrobeSelectorCollider.Length; i < length; i++) {
                m_WardrobeSelectorCollider[i].enabled = false;
            }
        }

        for (int i = 0,length = m_ToolCollder.Length; i < length; i++) {
            m_ToolCollder[i].enabled = false;
        }
    }

    #region Unity_Func
    void OnDestroy() {
        // Clearing the reference lets a later Instance lookup find a new manager.
        Instance = null;
        m_WardrobeSelectorCollider = null;
        m_ToolCollder = null;
    }

    void Awake() {
        Instance = this;
    }

    void Start() {
        WardrobeSelector select = FindObjectOfType<WardrobeSelector>();
        // Takes every Collider on the selector object itself, not on its children.
        if (select != null)
            m_WardrobeSelectorCollider = select.GetComponents<Collider>();
        TreatTool[] tools = FindObjectsOfType<TreatTool>();
        m_ToolCollder = new Collider[tools.Length];
        for (int i = 0; i < tools.Length; i++) {
            m_ToolCollder[i] = tools[i].GetComponent<Collider>();
        }

        HideTrigger();
    }
    #endregion
}
