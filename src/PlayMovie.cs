/*
 * Controls a MobileMovieTexture object that starts stopped with its children hidden. Play starts
 * the movie and shows the children. When the texture reports the end, the "Close" animation plays
 * and the bubble sound stops. OnFinishedMovie raises On_Finished and destroys the object, while
 * Skip destroys it without raising anything.
 */
using UnityEngine;
using MMT;

[RequireComponent(typeof(MMT.MobileMovieTexture))]

public class PlayMovie : MonoBehaviour
{
    private MobileMovieTexture m_movieTexture;
    private GameObject[] m_childs;
    public static event System.Action On_Finished;
    void Start()
    {
        Init();
        GetChild();
        CtrlChildShow(false);
    }

    void Init()
    {
        m_movieTexture.Stop();
        m_movieTexture.LoopCount = 0;
    }

    void GetChild()
    {
        m_childs = new GameObject[transform.childCount];
        for (int i = 0; i < m_childs.Length; i++)
        {
            m_childs[i] = transform.GetChild(i).gameObject;
        }
    }

    void CtrlChildShow(bool isShow)
    {
        for (int i = 0; i < m_childs.Length; i++)
        {
            m_childs[i].SetActive(isShow);
        }
    }

    public void Play()
    {
        m_movieTexture.Play();
        CtrlChildShow(true);
    }

    public void Skip()
    {
        Destroy(gameObject);
    }

   public void OnFinishedMovie()
   {
       // When On_Finished has no subscriber, the object is not destroyed here.
       if(On_Finished != null)
       {
           On_Finished();
           Destroy(gameObject);
       }
   }

    void OnFinished(MobileMovieTexture sender)
    {
        GetComponent<Animator>().Play("Close");
        OfficeAudioManager.Instance.StopBubble(true);
    }

    void OnEnable()
    {
        // Fetched here because OnEnable runs before Start, where Init already uses the texture.
        m_movieTexture = GetComponent<MMT.MobileMovieTexture>();
        m_movieTexture.onFinished += OnFinished;
    }

    void OnDisable()
    {
        m_movieTexture.onFinished -= OnFinished;
    }
}
