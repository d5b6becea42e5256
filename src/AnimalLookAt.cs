using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Provide animals to watch the current tap point
/// Manage the head, chest, eyes and look at point
/// Use iTween move and rotate of look at point
/// Use iTween look update and aim update
/// Reset look at point to the initial position by iTween move NotLookAt
/// Control different parts of rotation amplitude
/// Control the rotation speed of the eye look at point
/// </summary>
public class AnimalLookAt : MonoBehaviour
{
    //Animal singleton
    private static AnimalLookAt m_Instance;

    //Whether to update the tap point plane
    [SerializeField]
    private bool m_UpdatePlane;

    /// <summary>
    /// Fraction of the tap offset passed to the head target: 0 keeps the head still, 1 follows the
    /// tap fully. With 0.5 and a tap 4 units right of the start point, the head target moves 2
    /// units.
    /// </summary>
    [Range(0f, 1f)]
    public float m_HeadRotateRange = 0.5f;
    /// <summary>
    /// Same scaling for the chest; the default 0.2 turns the chest less than the head.
    /// </summary>
    [Range(0f, 1f)]
    public float m_ChestRotateRange = 0.2f;
    /// <summary>
    /// Scales only the horizontal part of the eye offset; the vertical part is scaled separately
    /// below.
    /// </summary>
    [Range(0f, 1f)]
    public float m_EyeHRotateRange = 1f;
    [Range(0f, 1f)]
    public float m_EyeVRotateRange = 1f;
    /// <summary>
    /// Lerp factor applied each call, both to the tap point and to the eye target, so a smaller
    /// value makes the gaze trail the tap more slowly.
    /// </summary>
    [Range(0f, 1f)]
    public float eyeFlowSpeed = 0.1f;

    /// <summary>
    /// Created at runtime in Init; it eases toward the tap and is the object iTween moves back on
    /// reset.
    /// </summary>
    private Transform m_TapPoint;

    private Transform m_HeadTarget;
    private Transform m_ChestTarget;

    private Transform m_EyeTarget;
    private Transform m_LeftEyeTarget;
    private Transform m_RightEyeTarget;

    [SerializeField]
    private Transform[] m_Head;
    [SerializeField]
    private Transform[] m_Chest;
    [SerializeField]
    private Transform[] m_LeftEye;
    [SerializeField]
    private Transform[] m_RightEye;

    public bool m_ControlHead = true;
    public bool m_ControlChest = true;
    public bool m_ControlEye = true;
    //Tap point plane
    private Plane m_Plane;

    //Head, chest, eye initialization position
    private Vector3 m_HeadStartPos;
    private Vector3 m_ChestStartPos;
    private Vector3 m_EyeStartPos;

    //Head, chest, eye look at point initial position
    private Vector3 m_HeadTargetStartPos;
    private Vector3 m_ChestTargetStartPos;
    private Vector3 m_EyeTargetStartPos;

    //Tap point
    private Vector3 m_TapPos;

    //Look at point of the table
    private Dictionary<Transform, Transform[]> m_LookAtTable;

    private Ray m_Ray;

    private float m_ResetLookAtTime = 1f;

    //Head, chest move time
    private float m_BodyLookTargetTime = 14f;
    //Eye move time
    private float m_EyeLookTargetTime = 6f;

    //Init animal look at
    public static System.Action EventInitLookAt;

    /// <summary>
    /// Falls back to a scene search when no instance is cached, so the first access after a destroy
    /// can be slower.
    /// </summary>
    public static AnimalLookAt Instance
    {
        get
        {
            if (!m_Instance)
                m_Instance = GameObject.FindObjectOfType<AnimalLookAt>();

            return m_Instance;
        }

        set { m_Instance = value; }
    }

    /// <summary>
    /// Animal look at
    /// </summary>
    /// <param name="gesture">Current tap gestures</param>
    /// <param name="isLookAtTarget">Whether eye eyeball focuses on the current position</param>
    public Vector3 LookAt(HedgehogTeam.EasyTouch.Gesture gesture, bool isLookAtTarget)
    {
        // The ray is cast from the main camera, so a Camera tagged MainCamera must exist when this
        // runs.
        m_Ray = Camera.main.ScreenPointToRay(gesture.position);
        float length;

        //Whether to update the tap plane
        if (m_UpdatePlane && m_ControlHead)
        {
            // Moves the tap plane in depth by however far the first head bone has moved from its
            // start, so taps stay level with the head as the animal moves. Needs Init to have run;
            // without head control there is no head bone, and the plane stays where it is.
            Vector3 pos = m_EyeTargetStartPos;
            pos.z = m_Head[0].transform.position.z - m_HeadStartPos.z + pos.z;

            m_Plane.SetNormalAndPosition(Vector3.forward, pos);
        }

        //The ray intersection plane to get the intersection
        if (m_Plane.Raycast(m_Ray, out length))
        {
            // When the ray misses the plane, the previous tap position is kept.
            m_TapPos = m_Ray.GetPoint(length);
        }

        // When false, only the tap position is worked out and returned; no bone moves.
        if (isLookAtTarget)
        {
            LookAtTraget();
        }

        return m_TapPos;
    }

    /// <summary>
    /// Reset the look at point of the animal
    /// </summary>
    public void NotLookAt()
    {
        // Uses the default one-second reset time.
        NotLookAt(m_ResetLookAtTime);
    }

    public void NotLookAt(float time)
    {
        Hashtable hash = new Hashtable();

        // The "NotLookAt" name is what StopNotLookAt matches against, so the two must agree.
        hash.Add("name", "NotLookAt");
        hash.Add("position", m_EyeTargetStartPos);
        hash.Add("time", time);
        hash.Add("easetype", iTween.EaseType.easeInExpo);
        // Each tween step calls ResetLookAtUpdate on this object, which eases the bones back
        // toward their rest rotation.
        hash.Add("onupdate", "ResetLookAtUpdate");
        hash.Add("onupdatetarget", this.gameObject);

        iTween.MoveTo(m_TapPoint.gameObject, hash);
    }

    /// <summary>
    /// Stop animal reset look at point
    /// </summary>
    public void StopNotLookAt()
    {
        // Only a move tween named NotLookAt is stopped; other tweens on the tap point keep
        // running.
        iTween com = m_TapPoint.GetComponent<iTween>();

        if (com != null && com.type == "move" && com._name == "NotLookAt")
            iTween.StopByName(m_TapPoint.gameObject, "NotLookAt");
    }

    /// <summary>
    /// Reset look at during iTween animation
    /// </summary>
    public void ResetLookAtUpdate()
    {
        ResetHeadLookAt(false);
        ResetChesetLookAt(false);
        ResetEyeLookAt(false);        
    }

    /// <summary>
    /// Immediately reset head, chest, eye look at
    /// </summary>
    public void ResetLookAtImmediate()
    {
        ResetHeadLookAt(true);
        ResetChesetLookAt(true);
        ResetEyeLookAt(true);
    }

    /// <summary>
    /// Immediately reset the head look at
    /// </summary>
    public void ResetHeadLookAt(bool immediate)
    {
        if (!m_ControlHead) return;

        // A factor of 0.1 per call covers a tenth of the remaining angle, so the bones ease in and
        // only reach rest gradually.
        for (int i = 0; i < m_Head.Length; i++)
            m_Head[i].localRotation = immediate ? Quaternion.identity : Quaternion.Slerp(m_Head[i].localRotation, Quaternion.identity, 0.1f);
    }

    /// <summary>
    /// Immediately reset the chest look at
    /// </summary>
    public void ResetChesetLookAt(bool immediate)
    {
        if (!m_ControlChest) return;

        for (int i = 0; i < m_Chest.Length; i++)
            m_Chest[i].localRotation = immediate ? Quaternion.identity : Quaternion.Slerp(m_Chest[i].localRotation, Quaternion.identity, 0.1f);
    }

    /// <summary>
    /// Immediately reset the eye look at
    /// </summary>
    public void ResetEyeLookAt(bool immediate)
    {
        if (!m_ControlEye) return;

        for (int i = 0; i < m_LeftEye.Length; i++)
            m_LeftEye[i].localRotation = immediate ? Quaternion.identity : Quaternion.Slerp(m_LeftEye[i].localRotation, Quaternion.identity, 0.1f);

        for (int i = 0; i < m_RightEye.Length; i++)
            m_RightEye[i].localRotation = immediate ? Quaternion.identity : Quaternion.Slerp(m_RightEye[i].localRotation, Quaternion.identity, 0.1f);
    }

    /// <summary>
    /// Look at the current position
    /// </summary>
    private void LookAtTraget()
    {
        // The tap point eases toward the tap, and the head and chest follow this smoothed point
        // rather than the raw tap.
        m_TapPoint.position = Vector3.Lerp(m_TapPoint.position, m_TapPos, eyeFlowSpeed);

        //Control head rotation Angle
        if (m_ControlHead)
        {
            //Limit head rotation Angle
            Vector3 tar = m_HeadTargetStartPos + (m_TapPoint.position - m_HeadTargetStartPos) * m_HeadRotateRange;            

            m_HeadTarget.position = tar;

            // Each table entry is the bone set stored for this target in Init. If control was
            // switched on for a part that Init never added to the table, this lookup throws.
            for (int i = 0, max = m_LookAtTable[m_HeadTarget].Length; i < max; i++)
                iTween.LookUpdate(m_LookAtTable[m_HeadTarget][i].gameObject, m_HeadTarget.position, m_BodyLookTargetTime);
        }

        //Control chest rotation Angle
        if (m_ControlChest)
        {
            //Limit the chest rotation Angle
            Vector3 tar = m_ChestTargetStartPos + (m_TapPoint.position - m_ChestTargetStartPos) * m_ChestRotateRange;            

            m_ChestTarget.position = tar;

            for (int i = 0, max = m_LookAtTable[m_ChestTarget].Length; i < max; i++)
                iTween.LookUpdate(m_LookAtTable[m_ChestTarget][i].gameObject, m_ChestTarget.position, m_BodyLookTargetTime);
        }
        
        //Control eyes rotation Angle
        if (m_ControlEye)
        {
            //Control the rotation speed of the eye look at point
            Vector3 direction = m_TapPos - m_EyeTargetStartPos;
            direction.x *= m_EyeHRotateRange;
            direction.y *= m_EyeVRotateRange;

            Vector3 tar = m_EyeTargetStartPos + direction;

            // The child L_Eye and R_Eye targets move with this parent, so both eyes aim at their
            // own offsets of the same point.
            m_EyeTarget.position = Vector3.Lerp(m_EyeTarget.position, tar, eyeFlowSpeed);

            // The eye dictionary entries exist only for the eyes whose bones Init found; an eye
            // without them is left out.
            if (m_LookAtTable.ContainsKey(m_LeftEyeTarget))
                for (int i = 0, max = m_LookAtTable[m_LeftEyeTarget].Length; i < max; i++)
                    iTween.LookUpdate(m_LookAtTable[m_LeftEyeTarget][i].gameObject, m_LeftEyeTarget.position, m_EyeLookTargetTime);

            if (m_LookAtTable.ContainsKey(m_RightEyeTarget))
                for (int i = 0, max = m_LookAtTable[m_RightEyeTarget].Length; i < max; i++)
                    iTween.LookUpdate(m_LookAtTable[m_RightEyeTarget][i].gameObject, m_RightEyeTarget.position, m_EyeLookTargetTime);
        }
    }

    /// <summary>
    /// Executed after initialization of all animals
    /// </summary>
    private void Init()
    {
        //Get look at target
        Transform root = GameObject.Find("LookTarget").transform;
        // The scene must hold a "LookTarget" object with these named children, or the finds below
        // fail.
        m_HeadTarget = root.Find("HeadLookAtTarget");
        m_ChestTarget = root.Find("ChestLookAtTarget");
        m_EyeTarget = root.Find("EyeTarget");
        m_LeftEyeTarget = m_EyeTarget.Find("L_Eye");
        m_RightEyeTarget = m_EyeTarget.Find("R_Eye");

        //Create tap point
        m_TapPoint = new GameObject().transform;
        m_TapPoint.name = "TapPoint";
        // The tap point starts at the eye target so the first LookAt frame causes no jump.
        m_TapPoint.position = m_EyeTarget.position;
        m_TapPoint.rotation = m_EyeTarget.rotation;

        //Ray and plane
        m_Ray = new Ray();
        // The plane faces world forward through the eye target, so taps are read at eye depth.
        m_Plane = new Plane(Vector3.forward, m_EyeTarget.position);

        //Look at point of initial position
        m_HeadTargetStartPos = m_HeadTarget.position;
        m_ChestTargetStartPos = m_ChestTarget.position;
        m_EyeTargetStartPos = m_EyeTarget.position;

        //Tap point
        m_TapPos = m_TapPoint.position;

        #region The head to obtain
        if (m_ControlHead)
        {
            // The inspector list takes priority; a named scene object is only a fallback. If
            // neither exists, head control stays off.
            if (m_Head == null || m_Head.Length == 0)
            {
                m_ControlHead = false;

                GameObject go = GameObject.Find("head_for_unity");

                if (go != null)
                {
                    m_Head = new Transform[] { go.transform };
                    m_ControlHead = true;
                }
            }
        }
        #endregion

        #region The chest to obtain
        if (m_ControlChest)
        {
            if (m_Chest == null || m_Chest.Length == 0)
            {
                m_ControlChest = false;

                GameObject go = GameObject.Find("chest_for_unity");

                if (go != null)
                {
                    m_Chest = new Transform[] { go.transform };
                    m_ControlChest = true;
                }
            }
        }
        #endregion

        #region The eye to get
        // The eye fallbacks are tracked per side in these locals, so one eye can be registered
        // without the other while m_ControlEye itself stays unchanged.
        bool controlLeftEye = m_ControlEye;
        bool controlRightEye = m_ControlEye;

        if (m_ControlEye)
        {
            if (m_LeftEye == null || m_LeftEye.Length == 0)
            {
                controlLeftEye = false;

                GameObject go = GameObject.Find("L_eyeball_grp");

                if (go != null)
                {
                    // Uses the first child of the eyeball group, so that group must have at least
                    // one child.
                    m_LeftEye = new Transform[] { go.transform.GetChild(0) };
                    controlLeftEye = true;
                }
            }
        }

        if (m_ControlEye)
        {
            if (m_RightEye == null || m_RightEye.Length == 0)
            {
                controlRightEye = false;

                GameObject go = GameObject.Find("R_eyeball_grp");

                if (go != null)
                {
                    m_RightEye = new Transform[] { go.transform.GetChild(0) };
                    controlRightEye = true;
                }
            }
        }
        #endregion

        m_LookAtTable = new Dictionary<Transform, Transform[]>();

        //Animal head, chest, eyes look at
        if (m_ControlHead)
        {
            m_LookAtTable[m_HeadTarget] = m_Head;
            // Saved for the plane depth offset in LookAt.
            m_HeadStartPos = m_Head[0].position;
        }

        if (m_ControlChest)
        {
            m_LookAtTable[m_ChestTarget] = m_Chest;
            m_ChestStartPos = m_Chest[0].position;
        }

        if (controlLeftEye)
            m_LookAtTable[m_LeftEyeTarget] = m_LeftEye;

        if (controlRightEye)
            m_LookAtTable[m_RightEyeTarget] = m_RightEye;
    }
    private void OnDestroy()
    {
        Instance = null;
    }

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine("InitStart");
    }

    /// <summary>
    /// The one-second wait lets the look targets and animal bones exist before Init searches the
    /// scene. Calls to LookAt before then have no targets set.
    /// </summary>
    private IEnumerator InitStart()
    {
        yield return new WaitForSeconds(1f);

        Init();
    }
}
