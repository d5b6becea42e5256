/*
 * Opens and closes the wardrobe view. Show keeps the wardrobe Animator it is passed, opens it,
 * zooms and rotates the main camera, disables the colliders of every ToolScale, closes the
 * tool-selector buttons and sets InWardrobe. Hide undoes those steps through the stored Animator,
 * then asks AnimalBase to check the goodbye completion. Start resolves the back button, camera
 * mover and tool list, so it must have run before either call.
 */
using UnityEngine;
using DigitalOpus.MB.Core;

/// <summary>
/// 衣櫃任務
/// </summary>
public class WardrobeTask : MonoBehaviour
{
    static WardrobeTask m_Instance;
    public static WardrobeTask Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<WardrobeTask>();
            }

            return m_Instance;
        }
        set { m_Instance = value; }
    }

    #region  #   Component   #

    CameraMove cameraMove;
    Animator animator;

    /// <summary>
    /// 返回按鈕
    /// </summary>
    GameObject backBut;

    /// <summary>
    /// 物件
    /// </summary>
    ToolScale[] tools;

    #endregion

    public void ShowBackButton()
    {
        backBut.GetComponent<UIButton>().SwitchButtonImage();
    }

    public void Show(Animator animator)
    {
        this.animator = animator;
        animator.SetBool("Open", true);
        backBut.SetActive(true);
        cameraMove.CameraZoomNear();
        cameraMove.RotateCamera();
        HideTools();
        ToolSelector.Instance.CloseButtonCollider();
        HintListener.Instance.ResetListenUserInput();
        ToolHighlight.Instance.LightOff(null);
        AnimalBase.Instance.GetComponent<Animator>().SetBool("WardrobeIdle", true);
        OfficeAudioManager.Instance.OpenWardrobe();
        AnimalManager.Instance.InWardrobe = true;
    }

    public void Hide()
    {
        // animator is assigned only in Show, so Hide relies on an earlier Show.
        animator.SetBool("Open", false);
        cameraMove.CameraRotateBack();
        cameraMove.CameraZoomBack();
        ShowTools();
        backBut.SetActive(false);
        ToolSelector.Instance.OpenButtonCollider();
        HintListener.Instance.ResetListenUserInput();
        AnimalBase.Instance.GetComponent<Animator>().SetBool("WardrobeIdle", false);
        OfficeAudioManager.Instance.CloseWardrobe();
        AnimalManager.Instance.InWardrobe = false;
        AnimalBase.Instance.CheckByebyeComplete();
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
    /// Only colliders are disabled, so the tools stay visible but can't be touched while the
    /// wardrobe is open.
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
        // transform.Find also returns inactive children, which matters because this button is
        // hidden whenever the wardrobe is closed.
        backBut = GameObject.Find("Canvas_Office").transform.Find("Btn_BackToDoctorOffice").gameObject;
        cameraMove = Camera.main.GetComponent<CameraMove>();
        tools = FindObjectsOfType<ToolScale>();
    }
}
