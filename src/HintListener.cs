/******************************************************************************
 * 描述：用於疏理速度較慢的小朋友，通過時間設定開啟hint提示
 * ***************************************************************************/
using UnityEngine;

public class HintListener : MonoBehaviour
{
    #region Instance
    static HintListener m_Instance;
    /// <summary>
    /// A lazily found singleton: Awake sets it and OnDestroy clears it.
    /// </summary>
    public static HintListener Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<HintListener>();
            }

            return m_Instance;
        }

        set { m_Instance = value; }
    }
    #endregion

    #region Variable

    /// <summary>
    /// 時間參數
    /// </summary>
    const float m_ActionTimeMax = 4;
    /// <summary>
    /// Sets the seconds of waiting before a hint appears: 4 s while a tool is being used
    /// (m_ActionTimeMax), 8 s while waiting for a tap, and 6 s with no tool current.
    /// </summary>
    const float tapTimeMax = 8;
    const float m_UserInputTimeMax = 6;

    /// <summary>
    /// Once true, Update stops counting until a Listen call or ResetListenUserInput clears it, so a
    /// shown hint stays up.
    /// </summary>
    public bool isHinting;
    /// <summary>
    /// Holds every TreatTool in the scene, gathered once in Start; GetTool searches it by type.
    /// </summary>
    TreatTool[] tools;
    #endregion

    #region 時間計算參數
    /// <summary>
    /// isAction and isTap are exclusive modes set by ListenAction and ListenTap, and each has its
    /// own timer.
    /// </summary>
    bool isAction;
    float actionTimer;
    bool isTap;
    float tapTimer;

    /// <summary>
    /// Counts idle seconds while no tool is current; Update zeroes it on every frame a tool is
    /// current.
    /// </summary>
    float m_UserInoutTimer;
    #endregion

    /// <summary>
    /// Starts true, so no timing runs until another script clears it.
    /// </summary>
    public bool isStop = true;
    /// <summary>
    /// Only the treatment-tool branch of ListenUserInput checks it before moving the highlight.
    /// </summary>
    public bool isMoveToolPos = true;

    #region Function
    /// <summary>
    /// Stops timing, hides the hints and destroys the listener; OnDestroy then clears Instance.
    /// </summary>
    public void DestoryHint()
    {
        isStop = true;
        HideAllHint();
        Destroy(gameObject);
    }

    /// <summary>
    /// Hints are this object's children. They are looked up by name, and the callers below show at
    /// most one at a time.
    /// </summary>
    void HideAllHint()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    TreatTool GetTool(ToolType type)
    {
        for (int i = 0; i < tools.Length; i++)
        {
            if (tools[i].type == type)
            {
                return tools[i];
            }
        }

        // Returns null when no scene TreatTool has that type, and callers then show no
        // ToolSelector hint.
        return null;
    }

    /// <summary>
    /// Starts the 4 s action timer. The hint chosen later comes from TreatTool.CurrentTool.
    /// </summary>
    public void ListenAction(TreatTool tool)
    {
        isAction = true;
        isTap = false;
        actionTimer = 0;
        isHinting = false;

        isMoveToolPos = true;

        HideAllHint();
    }

    public void ListenTap(TreatTool tool)
    {
        isAction = false;
        isTap = true;
        tapTimer = 0;
        isHinting = false;

        isMoveToolPos = true;

        HideAllHint();
    }

    /// <summary>
    /// 直接傳入再重置計時器
    /// </summary>
    public void ListenInput(TreatTool tool)
    {
        // Clears both tool modes without starting a timer, so while a tool stays current no tool
        // hint can fire.
        isAction = false;
        isTap = false;
        isHinting = false;

        isMoveToolPos = true;

        HideAllHint();
    }

    //Hint重置，保留狀態
    public void ResetListenUserInput()
    {
        // Restarts only the idle timer, leaving the action and tap modes and their timers as they
        // are.
        HideAllHint();
        m_UserInoutTimer = 0;
        isHinting = false;

        isMoveToolPos = true;
    }

    /// <summary>
    /// Idle path, run only while no tool is current. After 6 s it picks a hint by scene state: the
    /// wardrobe first, then an unfinished X-ray task, otherwise the next treatment tool and then
    /// the next bye-bye tool from AnimalBase. It sets isHinting even when no hint was found, which
    /// halts Update until a reset.
    /// </summary>
    void ListenUserInput()
    {
        m_UserInoutTimer += Time.deltaTime;

        if(m_UserInoutTimer > m_UserInputTimeMax)
        {
            Transform hint = null;

            #region 等待室
            if (AnimalManager.Instance.InWardrobe)
            {
                hint = transform.Find("Wardrobe");
            }
            #endregion

            #region X光室
            else if (AnimalManager.Instance.InXRay && XRayTask.Instance != null && !XRayTask.Instance.isComplete)
            {
                hint = transform.Find("XRay");
            }
            #endregion

            #region 診療室
            else
            {
                //治療區
                if (!AnimalBase.Instance.CompleteTreatTool())
                {
                    // Index 0 is the next pending treatment tool; NUM_TOOL and XRay are kept out
                    // of the direct-tool branch.
                    ToolType type = AnimalBase.Instance.GetTreatToolType(0);
                    //判斷是一般道具
                    if (type != ToolType.NUM_TOOL && type != ToolType.XRay)
                    {
                        TreatTool tool = GetTool(type);
                        if (tool != null)
                        {
                            // Shows the generic selector hint and, if isMoveToolPos is set, moves
                            // the highlight onto the tool.
                            hint = transform.Find("ToolSelector");
                            //highlight道具
                            if (isMoveToolPos)
                                ToolHighlight.Instance.LightOn(tool.transform);
                        }
                    }
                    //判斷是Ｘ光
                    else if (type == ToolType.XRay)
                    {
                        // For X-ray the hint points to the selector button, and the tool highlight
                        // is switched off.
                        hint = transform.Find("ToolSelectorButton");
                        ToolHighlight.Instance.LightOff(null);
                    }
                    // Runs for every pending treatment type, including types that produced no
                    // hint.
                    StatusBar.Instance.PlayIndicatorAnimation(type);
                
                }
                //Bye bye區
                else if (!AnimalBase.Instance.CompleteByebyeTool())
                {
                    ToolType type = AnimalBase.Instance.GetByeByeToolType(0);
                    // Scarf, Hat and Glasses get the selector-button hint; any other bye-bye tool
                    // is highlighted directly, with no isMoveToolPos check.
                    if (type != ToolType.NUM_TOOL && type != ToolType.Scarf && type != ToolType.Hat && type != ToolType.Glasses)
                    {
                        TreatTool tool = GetTool(type);
                        if (tool != null)
                        {
                            hint = transform.Find("ToolSelector");
                            ToolHighlight.Instance.LightOn(tool.transform);
                        }
                    }
                    else if (type == ToolType.Scarf || type == ToolType.Hat || type == ToolType.Glasses)
                    {
                        hint = transform.Find("ToolSelectorButton");
                    }
                }
            }
            #endregion

            // Hides everything first so that at most one hint is visible.
            HideAllHint();
            if (hint != null)
                hint.gameObject.SetActive(true);

            isHinting = true;
        }
        else
        {
            // Before the threshold, keeps all hints hidden on every frame.
            HideAllHint();
        }
    }

    void ListenToolAction()
    {
        if (isAction)
        {
            actionTimer += Time.deltaTime;
            

            if (actionTimer > m_ActionTimeMax)
            {
                // The hint child is named after the current tool: a tool named X shows child X,
                // and its tap hint is X_Tap. A missing child leaves isHinting false, so timing
                // keeps running.
                Transform hint = transform.Find(TreatTool.CurrentTool.toolName);
                if (hint != null)
                {
                    HideAllHint();
                    hint.gameObject.SetActive(true);
                    isHinting = true;
                }
            }
        }


        if (isTap)
        {
            tapTimer += Time.deltaTime;

            if (tapTimer > tapTimeMax)
            {
                Transform hint = transform.Find(TreatTool.CurrentTool.toolName + "_Tap");
                if (hint != null)
                {
                    HideAllHint();
                    hint.gameObject.SetActive(true);
                    isHinting = true;
                }
            }
        }
    }
    #endregion

    #region Unity_Func
    void OnDestroy()
    {
        Instance = null;
    }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        HideAllHint();
        // Gathered once, so GetTool never finds tools created after Start.
        tools = FindObjectsOfType<TreatTool>();
        isHinting = false;
        isStop = true;
    }

    void Update()
    {
        // Does nothing while stopped or once a hint is shown, until something resets it.
        if (isStop || isHinting)
            return;

        if (TreatTool.CurrentTool == null)
        {
            ListenUserInput();
        }
        else
        {
            //計時器歸零
            m_UserInoutTimer = 0;
            // The idle timer stays at zero while a tool is current, so the 6 s count starts over
            // once no tool is current.
            ListenToolAction();
        }
    }
    #endregion
}
