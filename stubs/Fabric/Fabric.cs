// Stand-in for the Fabric audio middleware (namespace Fabric): FabricManager, EventManager,
// EventAction and GroupComponent. No sound is made: the EventManager keeps which events play, the
// dynamic-mixer presets and the parameters, and logs every post.
using System.Collections.Generic;
using UnityEngine;

namespace Fabric
{
    public enum EventAction
    {
        PlaySound,
        StopSound,
        FadeIn,
        FadeOut,
        AdvanceSequence,
        AddPreset,
        RemovePreset,
        ResetDynamicMixer
    }

    /// <summary>
    /// The manager on the "_FabricManager" prefab the host provides (Resources.Add). Instance is
    /// the last one awakened, else one found in the scene.
    /// </summary>
    public class FabricManager : MonoBehaviour
    {
        private static FabricManager s_Instance;

        public static FabricManager Instance
        {
            get
            {
                if (s_Instance == null)
                    s_Instance = FindObjectOfType<FabricManager>();
                return s_Instance;
            }
        }

        void Awake()
        {
            s_Instance = this;
        }

        /// <summary>
        /// Stops every event; logged as "StopAll".
        /// </summary>
        public void Stop(float fadeOut)
        {
            EventManager.Instance.StopAll();
        }

        internal static void ResetState()
        {
            s_Instance = null;
        }
    }

    /// <summary>
    /// Lives on the FabricManager's object (added there when missing), so Instance exists once a
    /// FabricManager exists. Host and tests read Posted and Playing.
    /// </summary>
    public class EventManager : MonoBehaviour
    {
        private static EventManager s_Instance;

        private List<string> m_Posted = new List<string>();
        private HashSet<string> m_Playing = new HashSet<string>();
        private List<string> m_Presets = new List<string>();
        private Dictionary<string, float> m_Parameters = new Dictionary<string, float>();
        private List<string> m_EventNames = new List<string> { "" };

        public static EventManager Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    FabricManager manager = FabricManager.Instance;
                    if (manager == null)
                        return null;
                    s_Instance = manager.GetComponent<EventManager>();
                    if (s_Instance == null)
                        s_Instance = manager.gameObject.AddComponent<EventManager>();
                }
                return s_Instance;
            }
        }

        /// <summary>
        /// Every post in order: "Action:event", with ":parameter" when a parameter is given (e.g.
        /// "PlaySound:music", "AddPreset:DynamicMixer:Menu"); "SetParameter:event:name=value";
        /// "StopAll".
        /// </summary>
        public IReadOnlyList<string> Posted { get { return m_Posted; } }

        /// <summary>
        /// Events started (PlaySound, FadeIn) and not stopped since (StopSound, FadeOut, StopAll).
        /// </summary>
        public IReadOnlyCollection<string> Playing { get { return m_Playing; } }

        /// <summary>
        /// Event names the Fabric project defines; entry 0 is reserved, so a name is found at 1 or
        /// later. The host may add names.
        /// </summary>
        public List<string> EventNames { get { return m_EventNames; } }

        public bool IsPlaying(string eventName)
        {
            return m_Playing.Contains(eventName);
        }

        public bool PostEvent(string eventName, EventAction eventAction)
        {
            return PostEvent(eventName, eventAction, null, null);
        }

        public bool PostEvent(string eventName, EventAction eventAction, object parameter, GameObject parentGameObject)
        {
            m_Posted.Add(eventAction + ":" + eventName + (parameter != null ? ":" + parameter : ""));
            switch (eventAction)
            {
                case EventAction.PlaySound:
                case EventAction.FadeIn:
                    m_Playing.Add(eventName);
                    break;
                case EventAction.StopSound:
                case EventAction.FadeOut:
                    m_Playing.Remove(eventName);
                    break;
                case EventAction.AddPreset:
                    m_Presets.Add((string)parameter);
                    break;
                case EventAction.RemovePreset:
                    m_Presets.Remove((string)parameter);
                    break;
            }
            return true;
        }

        public bool SetParameter(string eventName, string parameterName, float value, GameObject parentGameObject)
        {
            m_Posted.Add("SetParameter:" + eventName + ":" + parameterName + "=" + value);
            m_Parameters[eventName + ":" + parameterName] = value;
            return true;
        }

        /// <summary>
        /// Index in EventNames; 0 when the name is not there.
        /// </summary>
        public int FindEventNameIndexByName(string eventName)
        {
            int index = m_EventNames.IndexOf(eventName);
            return index > 0 ? index : 0;
        }

        internal void StopAll()
        {
            m_Posted.Add("StopAll");
            m_Playing.Clear();
        }

        internal override void AfterClone()
        {
            m_Posted = new List<string>();
            m_Playing = new HashSet<string>();
            m_Presets = new List<string>();
            m_Parameters = new Dictionary<string, float>();
            m_EventNames = new List<string>(m_EventNames);
        }

        internal static void ResetState()
        {
            s_Instance = null;
        }
    }

    /// <summary>
    /// A group of Fabric components in the manager's hierarchy.
    /// </summary>
    public class GroupComponent : MonoBehaviour
    {
        /// <summary>
        /// True when no GroupComponent is above it.
        /// </summary>
        public bool IsTopNode
        {
            get
            {
                for (Transform t = transform.parent; t != null; t = t.parent)
                {
                    if (t.GetComponent<GroupComponent>() != null)
                        return false;
                }
                return true;
            }
        }

        public void Awake()
        {
        }
    }
}
