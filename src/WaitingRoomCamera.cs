/*
 * A lazily found singleton that plays the main camera's intro move in the variant for the screen's
 * aspect and later turns that Animator off; the waiting-room state behaviours call DisableAnimator
 * when the clip ends.
 */
using UnityEngine;

/// <summary>
/// 等待室的動畫
/// </summary>
public class WaitingRoomCamera : MonoBehaviour
{
    static WaitingRoomCamera m_Instance;

    public static WaitingRoomCamera Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<WaitingRoomCamera>();
            }

            return m_Instance;
        }
        set { m_Instance = value; }
    }

    #region  #   Component   #

    Animator m_CameraAnimator;

    #endregion

    public void PlayCameraAnimation(bool isSceneNull)
    {
        m_CameraAnimator = Camera.main.GetComponent<Animator>();
        // 16:9 screens get the suffix "169" and every other size "43", so a 16:9 scene with an
        // animal plays "Move169".
        var size = ZalviRen.RR_ScreenState.GetScreenSize() == ZalviRen.RR_ScreenState.EScreenSize._16to9 ? "169" : "43";
        if (isSceneNull)
        {
            m_CameraAnimator.Play("AnimalNullMove" + size);
        }
        else
        {
            m_CameraAnimator.Play("Move" + size);
        }
    }

    public void DisableAnimator()
    {
        // DisableAnimator fetches the Animator itself, so it also works when PlayCameraAnimation
        // was never called.
        if (m_CameraAnimator == null)
        {
            m_CameraAnimator = Camera.main.GetComponent<Animator>();
        }

        if (m_CameraAnimator.enabled)
        {
            m_CameraAnimator.enabled = false;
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
}
