// Stand-in for Unity's AudioSource and AudioClip and UnityEngine.Audio's AudioMixer and
// AudioMixerSnapshot: they keep what plays and the snapshot weights; no sound is made.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerSnapshot : Object
    {
    }

    public class AudioMixer : Object
    {
        Dictionary<string, AudioMixerSnapshot> m_Snapshots = new Dictionary<string, AudioMixerSnapshot>();
        Dictionary<AudioMixerSnapshot, float> m_Weights = new Dictionary<AudioMixerSnapshot, float>();

        // Host API: adds a snapshot, as the mixer asset defines them.
        public AudioMixerSnapshot AddSnapshot(string name)
        {
            AudioMixerSnapshot snapshot = new AudioMixerSnapshot();
            snapshot.name = name;
            m_Snapshots[name] = snapshot;
            return snapshot;
        }

        public AudioMixerSnapshot FindSnapshot(string name)
        {
            AudioMixerSnapshot snapshot;
            m_Snapshots.TryGetValue(name, out snapshot);
            return snapshot;
        }

        // The weights are taken at once; the blend time is not played out.
        public void TransitionToSnapshots(AudioMixerSnapshot[] snapshots, float[] weights, float timeToReach)
        {
            for (int i = 0; i < snapshots.Length; i++)
            {
                m_Weights[snapshots[i]] = weights[i];
            }
        }
    }
}
