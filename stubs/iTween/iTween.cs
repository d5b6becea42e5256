// Stand-in for the iTween tweening library: MoveTo, RotateTo and ValueTo add an iTween component to
// the target, whose Update runs the tween over time with the named ease and calls onupdate /
// oncomplete by name with SendMessage; LookUpdate, Stop, StopByName, Hash and EaseType.
// Argument keys are matched ignoring case ("Y" is "y"). Keys read: name, time (default 1 s), speed
// (units per second, replaces time), easetype (default easeOutExpo), position (Vector3 or Transform),
// x, y, z, from, to, onupdate, onupdatetarget, onupdateparams, oncomplete, oncompletetarget.
// Positions and rotations are world ones. A new tween replaces the running tweens of its kind
// (move, rotate, value) on the same object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInQuad,
        easeOutQuad,
        easeInOutQuad,
        easeInCubic,
        easeOutCubic,
        easeInOutCubic,
        easeInQuart,
        easeOutQuart,
        easeInOutQuart,
        easeInQuint,
        easeOutQuint,
        easeInOutQuint,
        easeInSine,
        easeOutSine,
        easeInOutSine,
        easeInExpo,
        easeOutExpo,
        easeInOutExpo,
        easeInCirc,
        easeOutCirc,
        easeInOutCirc
    }

    /// <summary>
    /// "move", "rotate" or "value".
    /// </summary>
    public string type;
    /// <summary>
    /// The "name" argument, or null.
    /// </summary>
    public string _name;

    private Hashtable m_Args;
    private EaseType m_Ease;
    private float m_Time;
    private float m_Elapsed;
    private bool m_Launched;
    private bool m_Stopped;
    private bool m_VectorValue;
    private Vector3 m_From;
    private Vector3 m_To;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, "move", args);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, "rotate", args);
    }

    /// <summary>
    /// Tweens a float (or Vector3) from "from" to "to"; onupdate gets the current value.
    /// </summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, "value", args);
    }

    /// <summary>
    /// One step of turning the target to face looktarget: covers deltaTime / time of the way.
    /// </summary>
    public static void LookUpdate(GameObject target, Vector3 looktarget, float time)
    {
        Transform t = target.transform;
        Quaternion from = t.rotation;
        t.LookAt(looktarget);
        Quaternion to = t.rotation;
        t.rotation = Quaternion.Slerp(from, to, time > 0f ? Time.deltaTime / time : 1f);
    }

    /// <summary>
    /// Stops every tween on the target.
    /// </summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
            tween.Dispose();
    }

    public static void StopByName(GameObject target, string name)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            if (tween._name == name)
                tween.Dispose();
        }
    }

    private static void Launch(GameObject target, string type, Hashtable args)
    {
        foreach (iTween old in target.GetComponents<iTween>())
        {
            if (old.type == type)
                old.Dispose();
        }
        iTween tween = target.AddComponent<iTween>();
        tween.type = type;
        tween.m_Args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
        tween._name = tween.m_Args["name"] as string;
        tween.m_Ease = tween.m_Args.ContainsKey("easetype") ? (EaseType)tween.m_Args["easetype"] : EaseType.easeOutExpo;
    }

    private void Dispose()
    {
        m_Stopped = true;
        enabled = false;
        Destroy(this);
    }

    private float ArgFloat(string key)
    {
        return Convert.ToSingle(m_Args[key]);
    }

    // Start and end values are taken when the tween first runs.
    private void Begin()
    {
        float distance;
        if (type == "value")
        {
            object from = m_Args["from"];
            object to = m_Args["to"];
            m_VectorValue = from is Vector3;
            if (m_VectorValue)
            {
                m_From = (Vector3)from;
                m_To = (Vector3)to;
            }
            else
            {
                m_From = new Vector3(Convert.ToSingle(from), 0f, 0f);
                m_To = new Vector3(Convert.ToSingle(to), 0f, 0f);
            }
            distance = Vector3.Distance(m_From, m_To);
        }
        else
        {
            m_From = type == "move" ? transform.position : transform.eulerAngles;
            m_To = m_From;
            object position = m_Args["position"];
            if (position is Transform)
                m_To = ((Transform)position).position;
            else if (position is Vector3)
                m_To = (Vector3)position;
            if (m_Args.ContainsKey("x")) m_To.x = ArgFloat("x");
            if (m_Args.ContainsKey("y")) m_To.y = ArgFloat("y");
            if (m_Args.ContainsKey("z")) m_To.z = ArgFloat("z");
            if (type == "rotate")
            {
                // Each angle turns the short way round.
                m_To = new Vector3(m_From.x + ShortAngle(m_From.x, m_To.x),
                                   m_From.y + ShortAngle(m_From.y, m_To.y),
                                   m_From.z + ShortAngle(m_From.z, m_To.z));
            }
            distance = Vector3.Distance(m_From, m_To);
        }
        if (m_Args.ContainsKey("speed"))
            m_Time = distance / ArgFloat("speed");
        else if (m_Args.ContainsKey("time"))
            m_Time = ArgFloat("time");
        else
            m_Time = 1f;
    }

    private static float ShortAngle(float from, float to)
    {
        float d = (to - from) % 360f;
        if (d > 180f) d -= 360f;
        if (d < -180f) d += 360f;
        return d;
    }

    void Update()
    {
        if (m_Stopped)
            return;
        if (!m_Launched)
        {
            m_Launched = true;
            Begin();
        }
        m_Elapsed += Time.deltaTime;
        float t = m_Time > 0f ? Math.Min(m_Elapsed / m_Time, 1f) : 1f;
        Vector3 value = m_From + (m_To - m_From) * Ease(m_Ease, t);

        object updateArg = m_Args["onupdateparams"];
        if (type == "move")
            transform.position = value;
        else if (type == "rotate")
            transform.eulerAngles = value;
        else
            updateArg = m_VectorValue ? (object)value : value.x;

        string onupdate = m_Args["onupdate"] as string;
        if (onupdate != null)
            Target("onupdatetarget").SendMessage(onupdate, updateArg, SendMessageOptions.DontRequireReceiver);
        if (m_Stopped || t < 1f)
            return;

        Dispose();
        string oncomplete = m_Args["oncomplete"] as string;
        if (oncomplete != null)
            Target("oncompletetarget").SendMessage(oncomplete, null, SendMessageOptions.DontRequireReceiver);
    }

    private GameObject Target(string key)
    {
        GameObject target = m_Args[key] as GameObject;
        return target != null ? target : gameObject;
    }

    /// <summary>
    /// Eased fraction of the way for t in [0, 1].
    /// </summary>
    private static float Ease(EaseType ease, float t)
    {
        switch (ease)
        {
            case EaseType.easeInQuad: return EaseIn(t, 2);
            case EaseType.easeOutQuad: return EaseOut(t, 2);
            case EaseType.easeInOutQuad: return EaseInOut(t, 2);
            case EaseType.easeInCubic: return EaseIn(t, 3);
            case EaseType.easeOutCubic: return EaseOut(t, 3);
            case EaseType.easeInOutCubic: return EaseInOut(t, 3);
            case EaseType.easeInQuart: return EaseIn(t, 4);
            case EaseType.easeOutQuart: return EaseOut(t, 4);
            case EaseType.easeInOutQuart: return EaseInOut(t, 4);
            case EaseType.easeInQuint: return EaseIn(t, 5);
            case EaseType.easeOutQuint: return EaseOut(t, 5);
            case EaseType.easeInOutQuint: return EaseInOut(t, 5);
            case EaseType.easeInSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
            case EaseType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
            case EaseType.easeInOutSine: return (float)(1 - Math.Cos(t * Math.PI)) / 2f;
            case EaseType.easeInExpo: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * t - 10);
            case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
            case EaseType.easeInOutExpo:
                if (t <= 0f) return 0f;
                if (t >= 1f) return 1f;
                return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2f : (2f - (float)Math.Pow(2, 10 - 20 * t)) / 2f;
            case EaseType.easeInCirc: return 1f - (float)Math.Sqrt(1 - t * t);
            case EaseType.easeOutCirc: return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
            case EaseType.easeInOutCirc:
                return t < 0.5f ? (1f - (float)Math.Sqrt(1 - 4 * t * t)) / 2f
                                : ((float)Math.Sqrt(1 - (2 - 2 * t) * (2 - 2 * t)) + 1f) / 2f;
            default: return t;
        }
    }

    private static float EaseIn(float t, int power)
    {
        return (float)Math.Pow(t, power);
    }

    private static float EaseOut(float t, int power)
    {
        return 1f - (float)Math.Pow(1 - t, power);
    }

    private static float EaseInOut(float t, int power)
    {
        return t < 0.5f ? (float)Math.Pow(2, power - 1) * (float)Math.Pow(t, power)
                        : 1f - (float)Math.Pow(2 - 2 * t, power) / 2f;
    }
}
