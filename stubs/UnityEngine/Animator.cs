// Stand-in for Unity's Animator, AnimatorStateInfo, RuntimeAnimatorController, StateMachineBehaviour
// and ScriptableObject: parameters, a current state whose normalized time runs with speed over the
// clip length, and the state callbacks. No controller asset exists: the host plays the states.
using System.Collections.Generic;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {}
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {}
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {}

        internal StateMachineBehaviour CloneForAnimator()
        {
            return (StateMachineBehaviour)MemberwiseClone();
        }
    }

    public struct AnimatorStateInfo
    {
        const string LayerName = "Base Layer";

        string m_Name;
        float m_NormalizedTime;

        internal AnimatorStateInfo(string name, float normalizedTime)
        {
            m_Name = name;
            m_NormalizedTime = normalizedTime;
        }

        public float normalizedTime { get { return m_NormalizedTime; } }

        // Matches "State" or "Base Layer.State".
        public bool IsName(string name)
        {
            return m_Name != null && (name == m_Name || name == LayerName + "." + m_Name);
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
        Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        Dictionary<string, List<StateMachineBehaviour>> m_Behaviours = new Dictionary<string, List<StateMachineBehaviour>>();
        Dictionary<string, float> m_ClipLengths = new Dictionary<string, float>();
        string m_State;
        float m_NormalizedTime;

        public float speed = 1f;
        public RuntimeAnimatorController runtimeAnimatorController;

        // Host API: the state now playing (null before the host plays one).
        public string CurrentStateName { get { return m_State; } }

        // Host API: attaches a behaviour to a state, as the controller asset would.
        public void AddBehaviour(string stateName, StateMachineBehaviour behaviour)
        {
            List<StateMachineBehaviour> list;
            if (!m_Behaviours.TryGetValue(stateName, out list))
            {
                list = new List<StateMachineBehaviour>();
                m_Behaviours[stateName] = list;
            }
            list.Add(behaviour);
        }

        // Host API: the clip length of a state in seconds (1 s when not set).
        public void SetClipLength(string stateName, float seconds)
        {
            m_ClipLengths[stateName] = seconds;
        }

        // Trigger parameters are kept as bools: GetBool tells whether a trigger is set.
        public void SetBool(string name, bool value) { m_Bools[name] = value; }
        public bool GetBool(string name) { bool v; m_Bools.TryGetValue(name, out v); return v; }
        public void SetTrigger(string name) { m_Bools[name] = true; }
        public void ResetTrigger(string name) { m_Bools[name] = false; }
        public void SetFloat(string name, float value) { m_Floats[name] = value; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(m_State, m_NormalizedTime);
        }

        // Transitions are immediate, so there is never a next state.
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(null, 0f);
        }

        public bool IsInTransition(int layerIndex)
        {
            return false;
        }

        // Without a time, playing the current state again leaves it running; with one, the current
        // state jumps to that time; another state is exited and the new one entered.
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            if (stateName == m_State)
            {
                if (!float.IsNegativeInfinity(normalizedTime))
                {
                    m_NormalizedTime = normalizedTime;
                }
                return;
            }
            if (m_State != null)
            {
                AnimatorStateInfo old = GetCurrentAnimatorStateInfo(0);
                foreach (StateMachineBehaviour b in BehavioursOf(m_State))
                {
                    b.OnStateExit(this, old, 0);
                }
            }
            m_State = stateName;
            m_NormalizedTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
            AnimatorStateInfo info = GetCurrentAnimatorStateInfo(0);
            foreach (StateMachineBehaviour b in BehavioursOf(stateName))
            {
                b.OnStateEnter(this, info, 0);
            }
        }

        public void CrossFade(string stateName, float transitionDuration)
        {
            Play(stateName);
        }

        // Time in seconds into the current state.
        public double GetTime()
        {
            return m_NormalizedTime * ClipLength(m_State);
        }

        public void SetTime(double time)
        {
            m_NormalizedTime = (float)(time / ClipLength(m_State));
        }

        internal override void EngineUpdate(float dt)
        {
            if (m_State == null)
            {
                return;
            }
            m_NormalizedTime += dt * speed / ClipLength(m_State);
            string state = m_State;
            AnimatorStateInfo info = GetCurrentAnimatorStateInfo(0);
            foreach (StateMachineBehaviour b in BehavioursOf(state))
            {
                if (m_State != state)
                {
                    break;
                }
                b.OnStateUpdate(this, info, 0);
            }
        }

        internal override void AfterClone()
        {
            m_Bools = new Dictionary<string, bool>(m_Bools);
            m_Floats = new Dictionary<string, float>(m_Floats);
            m_ClipLengths = new Dictionary<string, float>(m_ClipLengths);
            Dictionary<string, List<StateMachineBehaviour>> behaviours = new Dictionary<string, List<StateMachineBehaviour>>();
            foreach (KeyValuePair<string, List<StateMachineBehaviour>> pair in m_Behaviours)
            {
                List<StateMachineBehaviour> list = new List<StateMachineBehaviour>();
                foreach (StateMachineBehaviour b in pair.Value)
                {
                    list.Add(b.CloneForAnimator());
                }
                behaviours[pair.Key] = list;
            }
            m_Behaviours = behaviours;
        }

        float ClipLength(string stateName)
        {
            float length;
            if (stateName != null && m_ClipLengths.TryGetValue(stateName, out length))
            {
                return length;
            }
            return 1f;
        }

        StateMachineBehaviour[] BehavioursOf(string stateName)
        {
            List<StateMachineBehaviour> list;
            if (m_Behaviours.TryGetValue(stateName, out list))
            {
                return list.ToArray();
            }
            return new StateMachineBehaviour[0];
        }
    }
}
