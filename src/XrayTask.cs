/*
 * Runs the X-ray task. ActionDown plays the machine's Down clip, sets the patient and the X-ray
 * animal to XRayIdle, and disables the triggers and tool colliders; Update shows child 0 once Down
 * ends. Taps and bones call SetProgressAdd, and once no colliders remain under Items, Update marks
 * completion, updates status, sound and buttons, and schedules MissionComplete, which raises the
 * machine through ActionUp. isDowning and isUping block overlapping moves.
 */
using UnityEngine;

/// <summary>
/// X光任務
/// </summary>
public class XRayTask : MonoBehaviour
{
    /// <summary>
    /// Set only in Awake, with no lookup fallback, so callers need this object to have woken first.
    /// </summary>
    public static XRayTask Instance;

    [HideInInspector]
    public bool isComplete;

    /// <summary>
    /// 進度值
    /// </summary>
    [HideInInspector]
    public float progressValue;

    GameObject greenButton;
    GameObject redButton;
    
    Animator animator;
    Animator animal;


    /// <summary>
    /// X光機播放動態時 小朋友是否動作
    /// </summary>
    [SerializeField]
    Animator xRayAnimalAnimator;

    /// <summary>
    /// X光物件
    /// </summary>
    Transform items;

    ToolScale[] tools;

    /// <summary>
    /// isDowning and isUping are true while a clip plays; inDown and inUp record the finished
    /// position, and each finish clears the other, so at most one is true.
    /// </summary>
    bool isDowning = false;
    bool isUping = false;
    bool inDown;
    bool inUp;

    /// <summary>
    /// 完成結束是否有動作反應
    /// </summary>
    [SerializeField]
    bool m_XRayCompleteReaction;

    /// <summary>
    /// 處理進度條value
    /// </summary>
    float progressAdd;

    /// <summary>
    /// 等待多久後關閉X光機
    /// </summary>
    float actionUpWaitTime = 1f;

    public void ActionDown()
    {
        // Ignored while moving or when already down; ActionUp has the matching guard, so calls
        // made mid-move are dropped, not queued.
        if (isUping || isDowning || inDown)
        {
            return;
        }

        isDowning = true;
        animator.Play("Down");
        animal.SetBool("XRayIdle", true);
        // Outside Disease_Idle and HappyIdle, pending Reaction1 and Reaction2 triggers are cleared
        // and the patient cross-fades straight to XRayIdle; in those two states only the XRayIdle
        // bool is set.
        if (!animal.GetCurrentAnimatorStateInfo(0).IsName("Disease_Idle"))
        {
            if (!animal.GetCurrentAnimatorStateInfo(0).IsName("HappyIdle"))
            {
                animal.ResetTrigger("Reaction1");
                animal.ResetTrigger("Reaction2");
                animal.CrossFade("XRayIdle", 0.1f);
            }
        }
        xRayAnimalAnimator.SetBool("XRayIdle", true);

        transform.parent.Find("Triggers").gameObject.SetActive(false);
        HideTools();
        if (TreatTool.CurrentTool != null)
        {
            TreatTool.CurrentTool.ResetTool(true);
        }

        ToolSelector.Instance.CloseButtonCollider();
        AnimalManager.Instance.InXRay = true;
        HintListener.Instance.ResetListenUserInput();
        HintListener.Instance.isHinting = true;
        ToolHighlight.Instance.LightOff(null);
        StatusBar.Instance.ScaleUp(ToolType.XRay);
        StatusBar.Instance.SetCheck();
        OfficeAudioManager.Instance.XRayDown(true);
    }

    public void ActionUp(bool taskComplete = false)
    {
        if (isDowning || isUping || inUp)
        {
            return;
        }

        isUping = true;
        // Child 0 is hidden as soon as the raise starts, while Update shows it again only after
        // Down has finished.
        transform.GetChild(0).gameObject.SetActive(false);
        animator.Play("Up");
        // With taskComplete true, MissionComplete clears XRayIdle itself after setting the XRayEnd
        // triggers.
        if (!taskComplete)  
        {
            animal.SetBool("XRayIdle", false);
            xRayAnimalAnimator.SetBool("XRayIdle", false);
        }
        transform.parent.Find("Triggers").gameObject.SetActive(true);
        ShowTools();
        // After completion the tool buttons stay closed, as CloseButton(true) in Update left them.
        if (!isComplete)
        {
            ToolSelector.Instance.OpenButtonCollider();
        }
        AnimalManager.Instance.InXRay = false;
        HintListener.Instance.ResetListenUserInput();
        HintListener.Instance.isHinting = true;
        StatusBar.Instance.ScaleDown(ToolType.XRay);
        OfficeAudioManager.Instance.XRayUp(true);
    }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        #region  #   Component   #

        animator = GameObject.Find("Office/D27_XRayMachine").GetComponent<Animator>();
        animal = AnimalBase.Instance.GetComponent<Animator>();

        items = transform.Find("XRayTexture/Items");
        // Every active Collider under Items is worth an equal share; 4 colliders give 0.25 per
        // SetProgressAdd, reaching 1 when all are cleared. GetComponentsInChildren skips inactive
        // objects, and with no colliders the share is float infinity.
        progressAdd = 1f / items.GetComponentsInChildren<Collider>().Length;
        greenButton = transform.Find("XRayTexture/BlinkingLights/BlinkingLights_Green_Open").gameObject;
        redButton = transform.Find("XRayTexture/BlinkingLights/BlinkingLights_Red_Open").gameObject;

        #endregion

        greenButton.SetActive(false);
        transform.GetChild(0).gameObject.SetActive(false);
        tools = FindObjectsOfType<ToolScale>();
    }

    /// <summary>
    /// progressValue has no cap; completion depends on the collider count in Update, not on this
    /// value.
    /// </summary>
    public void SetProgressAdd()
    {
        progressValue += progressAdd;
        StatusBar.Instance.SetProgress(ToolType.XRay, progressValue);
    }

    #region  #   Mono Activity   #

    void Update()
    {
        #region #   動畫確認   #

        // normalizedTime is read only once Down is the current state, so a frame still in the
        // previous state can't end the move early.
        if (isDowning)
        {
            if (animator.GetCurrentAnimatorStateInfo(0).IsName("Down"))
            {
                if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.99f)
                {
                    isDowning = false;
                    inDown = true;
                    inUp = false;
                    transform.GetChild(0).gameObject.SetActive(true);
                    if (HintListener.Instance != null)
                    {
                        HintListener.Instance.ResetListenUserInput();
                    }
                    if (OfficeAudioManager.Instance != null)
                    {
                        OfficeAudioManager.Instance.XRayGreenLight(true);
                    }
                }
            }
        }

        if (isUping)
        {
            if (animator.GetCurrentAnimatorStateInfo(0).IsName("Up"))
            {
                if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.99f)
                {
                    isUping = false;
                    inUp = true;
                    inDown = false;
                    if (HintListener.Instance != null)
                    {
                        HintListener.Instance.ResetListenUserInput();
                    }
                }
            }
        }

        #endregion

        #region #   遊戲確認   #

        if (!isComplete)
        {
            // Without this guard, an inactive Items would report zero colliders, because
            // GetComponentsInChildren skips inactive objects.
            if (items.gameObject.activeInHierarchy)
            {
                if (items.GetComponentsInChildren<Collider>().Length == 0)
                {
                    // isComplete is set first so this block runs once; it also keeps ActionUp from
                    // reopening the tool buttons.
                    isComplete = true;
                    greenButton.SetActive(true);
                    redButton.SetActive(false);
                    if (AnimalBase.Instance != null)
                    {
                        // The status check and the happyReactionOrder decrement happen only when
                        // RemoveTreatTool returns true for XRay.
                        if (AnimalBase.Instance.RemoveTreatTool(ToolType.XRay))
                        {
                            AnimalBase.Instance.happyReactionOrder--;
                            StatusBar.Instance.SetCheck(ToolType.XRay);
                            StatusBar.Instance.ScaleDown(ToolType.XRay);
                        }
                        AnimalBase.Instance.CheckTreatComplete();
                    }
                    if (ToolSelector.Instance != null)
                    {
                        ToolSelector.Instance.CloseButton(true);
                    }
                    if (AnimalManager.Instance != null)
                    {
                        AnimalManager.Instance.InXRay = false;
                    }
                    if (HintListener.Instance != null)
                    {
                        HintListener.Instance.ResetListenUserInput();
                    }
                    if (OfficeAudioManager.Instance != null)
                    {
                        OfficeAudioManager.Instance.XRayRedLight(true);
                        OfficeAudioManager.Instance.XRayDown(false);
                        OfficeAudioManager.Instance.XRayWellDone(true);
                    }
                    if (AnimalBase.Instance != null)
                    {
                        if (AnimalBase.Instance.CompleteTreatTool())
                        {
                            DoctorOfficeAudio.TreatSuccessBig();
                        }
                    }
                    if (UIButtonSet.Instance != null)
                    {
                        UIButtonSet.Instance.SwitchButtonImage();
                    }
                    // The machine rises actionUpWaitTime, one second, later.
                    Invoke("MissionComplete", actionUpWaitTime);
                }
            }
        }

        #endregion

        if (inDown)
        {
            // While down, the patient animator's GetTime is passed to the X-ray animal through
            // SetTime on every frame.
            xRayAnimalAnimator.SetTime(animal.GetTime());
        }
    }

    void MissionComplete()
    {
        // m_XRayCompleteReaction chooses between ending with XRayEnd triggers on both animators
        // and a plain raise, where ActionUp clears XRayIdle.
        if (m_XRayCompleteReaction)
        {
            ActionUp(true);
            animal.SetTrigger("XRayEnd");
            xRayAnimalAnimator.SetTrigger("XRayEnd");
            animal.SetBool("XRayIdle", false);
            xRayAnimalAnimator.SetBool("XRayIdle", false);
        }
        else
        {
            ActionUp(false);
        }
    }

    void ShowTools()
    {
        for (int i = 0; i < tools.Length; i++)
        {
            Collider col = tools[i].GetComponent<Collider>();
            if (col != null)
            {
                col.enabled = true;
            }
        }
    }

    /// <summary>
    /// Disables the colliders of the ToolScale set found in Start, the same toggling WardrobeTask
    /// uses.
    /// </summary>
    void HideTools()
    {
        for (int i = 0; i < tools.Length; i++)
        {
            Collider col = tools[i].GetComponent<Collider>();
            if (col != null)
            {
                col.enabled = false;
            }
        }
    }

    #endregion


}
