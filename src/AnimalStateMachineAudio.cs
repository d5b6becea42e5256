/*
 * Plays Animator-driven AudioClips on one of the AudioSource components of this object, chosen by
 * index. Awake registers the static Instance and caches the sources, and OnDestroy clears both.
 */
using UnityEngine;

public class AnimalStateMachineAudio : MonoBehaviour {
    static AnimalStateMachineAudio m_Instance;
    AudioSource[] m_AudioSource;

    public static AnimalStateMachineAudio Instance
    {
        get
        {
            if (m_Instance == null)
            {
                // Falls back to a scene search when Awake has not run yet or the instance was
                // cleared.
                m_Instance = FindObjectOfType<AnimalStateMachineAudio>();
            }
            return m_Instance;
        }
        set
        {
            m_Instance = value;
        }
    }

    void Awake()
    {
        Instance = this;
        m_AudioSource = GetComponents<AudioSource>();
    }

    void OnDestroy()
    {
        Instance = null;
        m_AudioSource = null;
    }

    /// <summary> 播放AudioClip </summary>
    public void Play(AudioClip clip, bool loop, int index = 0)
    {
        // An index past the last cached source is ignored; with two sources, index 2 returns with
        // no change.
        if (index >= m_AudioSource.Length) return;
        m_AudioSource[index].Stop();
        // The source is stopped before this check, so a null clip simply silences that source.
        if (clip != null)
        {
            m_AudioSource[index].clip = clip;
            m_AudioSource[index].loop = loop;
            m_AudioSource[index].Play();
        }
    }
    public void Stop(int index)
    {
        if (index >= m_AudioSource.Length) return;
        m_AudioSource[index].Stop();
    }

}
