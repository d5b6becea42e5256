/*
 * Runs the ending sequence through two screen fades. PlayEndingAnimation hooks ReadyEndingScene to
 * the dark event and PlayAnimation to the light event, then fades to dark. ReadyEndingScene moves
 * the main camera to m_CameraTarget, swaps the waiting-room lighting for m_Light and fades back
 * in. PlayAnimation unhooks both handlers and fires "PlayEnding", and EndingElevatorState_Ending
 * later calls FinishEndingAnimation, which loads the intro menu.
 */
using UnityEngine;

public class EndingSceneManager : MonoBehaviour
{
    private static EndingSceneManager m_Instance;

    [SerializeField]
    private Transform m_CameraTarget;

    [SerializeField]
    private Animator m_EndingAnimator;

    [SerializeField]
    private GameObject m_Light;

    private float m_FadeTime = 0.5f;

    public static EndingSceneManager Instance
    {
        get
        {
            // Falls back to a scene search when Awake has not run yet or OnDestroy has cleared the
            // field.
            if (m_Instance == null)
            {
                m_Instance = GameObject.FindObjectOfType<EndingSceneManager>();
            }
            return EndingSceneManager.m_Instance;
        }
        set
        {
            EndingSceneManager.m_Instance = value;
        }
    }

    public void PlayEndingAnimation()
    {
        UI_Dark_Obj.EventOnDrak += ReadyEndingScene;
        UI_Dark_Obj.EventOnLight += PlayAnimation;
        UI_Dark_Obj.Instance.FadeDark(m_FadeTime);
    }

    public void FinishEndingAnimation()
    {
        UI_Dark_Obj.Instance.LoadScenes(GameUtility.IntroMenu, true);
    }

    private void ReadyEndingScene()
    {
        Transform cameraTransform = Camera.main.transform;
        cameraTransform.position = m_CameraTarget.position;
        cameraTransform.rotation = m_CameraTarget.rotation;

        GameObject.Find("WaitingRoom_Lighting").SetActive(false);
        m_Light.SetActive(true);

        UI_Dark_Obj.Instance.FadeBright(m_FadeTime);
    }

    private void PlayAnimation()
    {
        UI_Dark_Obj.EventOnDrak -= ReadyEndingScene;
        UI_Dark_Obj.EventOnLight -= PlayAnimation;
        m_EndingAnimator.SetTrigger("PlayEnding");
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
}
