/*
 * Singleton that, while enabled, listens to WebPromoSDK's more-apps open and close events. Opening
 * disables EasyTouch input and every canvas in m_Canvas and tells IntroMenuAudio; closing reverses
 * all three. Separately, each frame it waits for the animator given by SetMoreAppAnimator to pass
 * 90% of its current layer 0 state. It then moves the MoreGames rect under Canvas_World onto the
 * intro icon and shows it, once.
 */
using UnityEngine;

public class MoreApp : MonoBehaviour
{
    private static MoreApp m_Instance;

    [SerializeField]
    private Canvas[] m_Canvas;

    public static MoreApp Instance
    {
        get
        {
            // Falls back to a scene search when Awake has not yet run or the instance was
            // destroyed.
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<MoreApp>();
            }
            return m_Instance;
        }
        set
        {
            m_Instance = value;
        }
    }
    private Animator moreappup;
    public void SetMoreAppAnimator(Animator animator)
    {
        moreappup = animator;
    }


    void OnOpenMoreApp()
    {
        HedgehogTeam.EasyTouch.EasyTouch.SetEnabled(false);
        for (int i = 0, n = m_Canvas.Length; i < n; i++)
        {
            m_Canvas[i].enabled = false;
        }

        IntroMenuAudio.OpenMoreApp();
    }

    void OnCloseMoreApp()
    {
        HedgehogTeam.EasyTouch.EasyTouch.SetEnabled(true);
        for (int i = 0, n = m_Canvas.Length; i < n; i++)
        {
            m_Canvas[i].enabled = true;
        }

        IntroMenuAudio.CloseMoreApp();
    }


    void OnEnable() {
        WebPromoSDK.EventOpenMoreApp += OnOpenMoreApp;
        WebPromoSDK.EventCloseMoreApp += OnCloseMoreApp;
    }

    void OnDisable() {
        WebPromoSDK.EventOpenMoreApp -= OnOpenMoreApp;
        WebPromoSDK.EventCloseMoreApp -= OnCloseMoreApp;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    void Awake()
    {
        Instance = this;
    }

    public void Click()
    {
          WebPromoSDK.Instance.ShowMoreApps();
    }
    bool canhit;
    void SetCanHit()
    {
        if (canhit == false && moreappup!=null)
        {
            // normalizedTime counts whole loops, so 0.9 is passed at about 1.8 s into the first
            // pass of a 2 s clip.
            if (moreappup.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.9f)
            {
                // canhit is set before Canvas_World is looked up, so if that object is missing the
                // placement is not tried again.
                canhit = true;
                var canvasWorld = GameObject.Find("Canvas_World");
                if(canvasWorld!=null)
                {
                    var moreGames = canvasWorld.transform.Find("MoreGames") as RectTransform;
                    var moreAppIcon = IntroMenuMgr.Instance.transform.Find("Shot2/IntroAnimation_Shot2/B02_MoreApps/Shake_anim/UpDown_anim/MoreApp_Icon");
                    moreGames.gameObject.SetActive(true);
                    moreGames.position = moreAppIcon.position;
                }
            }
        }
    }
    void Update()
    {
        SetCanHit();
    }
}
