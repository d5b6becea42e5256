/*
 * A draggable bone in the X-ray puzzle. While a finger holds it, each touch-down raycasts onto the
 * XRay layer and moves the grandparent NcCurveAnimation's transform to the hit point, clamped to
 * the first box hit. Trigger events track overlap with bonePos; a release there snaps the bone
 * into bonePos, removes the colliders and adds XRayTask progress, otherwise the curve animation
 * resumes.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

/// <summary>
/// 骨頭
/// </summary>
public class Bone : MonoBehaviour
{
    [SerializeField]
    GameObject bonePos;
    bool m_TruePos;
    bool m_InitBorder;
    LayerMask m_LayerMask;
    NcCurveAnimation m_CurveAnim;
    Transform m_CurveTransfom;
    Vector3 m_NewPosition;

    float m_BorderUp;
    float m_BorderDown;
    float m_BorderLeft;
    float m_BorderRight;

    /// <summary>
    /// Each border is the border box's edge pulled inward by half the bone's box, so clamping the
    /// centre keeps the whole bone inside. Both boxes are scaled by the absolute lossyScale.x on
    /// every axis. Example: border at x 0, centre 0, width 10 and bone width 2 give left 0-0-5+1 =
    /// -4 and right 0-0+5-1 = 4.
    /// </summary>
    void InitBorder(Transform border)
    {
        var col1 = border.GetComponent<BoxCollider>();
        var centerPos = col1.center * Mathf.Abs(border.lossyScale.x);
        var colSize = col1.size * Mathf.Abs(border.lossyScale.x);

        var col2 = GetComponent<BoxCollider>();
        var col2Size = col2.size * Mathf.Abs(transform.lossyScale.x);

        m_BorderUp = col1.transform.position.y + centerPos.y + colSize.y / 2 - col2Size.y / 2;
        m_BorderDown = col1.transform.position.y + centerPos.y - colSize.y / 2 + col2Size.y / 2;
        m_BorderLeft = col1.transform.position.x - centerPos.x - colSize.x / 2 + col2Size.x / 2;
        m_BorderRight = col1.transform.position.x - centerPos.x + colSize.x / 2 - col2Size.x / 2;
    }

    void OnTouchStart(Gesture gesture)
    {
        if (gesture.pickedObject == gameObject)
        {
            HintListener.Instance.ResetListenUserInput();
        }
    }

    void OnTouchDown(Gesture gesture)
    {
        // Raycast
        if (gesture.pickedObject == gameObject)
        {
            // The curve animation is paused so it doesn't move the bone during the drag; OnTouchUp
            // turns it back on if the bone wasn't placed.
            m_CurveAnim.enabled = false;
            Ray ray = Camera.main.ScreenPointToRay(gesture.position);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, m_LayerMask))
            {
                // Borders come from the first surface hit and are reused for every later drag.
                if (!m_InitBorder)
                {
                    InitBorder(hit.transform);
                    m_InitBorder = true;
                }

                #region New Code
                m_NewPosition.x = Mathf.Clamp(hit.point.x, m_BorderLeft, m_BorderRight);
                m_NewPosition.y = Mathf.Clamp(hit.point.y, m_BorderDown, m_BorderUp);
                // Only x and y follow the finger; z keeps the depth captured in Start.
                m_CurveTransfom.position = m_NewPosition;
                #endregion
            }
        }
    }

    void OnTouchUp(Gesture gesture)
    {
        if (gesture.pickedObject == gameObject && m_TruePos)
        {
            // DestroyImmediate removes the curve animation and both colliders in this frame, so
            // this pair takes no further touches or trigger events.
            DestroyImmediate(m_CurveAnim);
            DestroyImmediate(transform.GetComponent<Collider>());
            DestroyImmediate(bonePos.GetComponent<Collider>());
            // Parenting to bonePos and resetting the local transform snaps the bone exactly onto
            // its target.
            m_CurveTransfom.parent = bonePos.transform;
            m_CurveTransfom.localPosition = Vector3.zero;
            m_CurveTransfom.localRotation = Quaternion.identity;
            m_CurveTransfom.localScale = Vector3.one;           

            XRayTask.Instance.SetProgressAdd();
            OfficeAudioManager.Instance.XRayBoneMatch();
            HintListener.Instance.ResetListenUserInput();
        }
        else if (gesture.pickedObject == gameObject)
        {
            m_CurveAnim.enabled = true;
        }
    }

    void OnEnable()
    {
        EasyTouch.On_TouchStart += OnTouchStart;
        EasyTouch.On_TouchDown += OnTouchDown;
        EasyTouch.On_TouchUp += OnTouchUp;
    }

    void OnDisable()
    {
        EasyTouch.On_TouchStart -= OnTouchStart;
        EasyTouch.On_TouchDown -= OnTouchDown;
        EasyTouch.On_TouchUp -= OnTouchUp;
    }

    void Start()
    {
        m_LayerMask = LayerMask.GetMask("XRay");

        #region  #   Component   #

        // The NcCurveAnimation must be on the bone's grandparent; that transform, not the bone
        // itself, is what is dragged and re-parented.
        m_CurveAnim = transform.parent.parent.GetComponent<NcCurveAnimation>();
        m_CurveTransfom = m_CurveAnim.transform;

        #endregion

        m_NewPosition = new Vector3();
        m_NewPosition.z = m_CurveTransfom.position.z;
    }

    /// <summary>
    /// m_TruePos is true only while the bone overlaps bonePos, so a release anywhere else leaves it
    /// draggable.
    /// </summary>
    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject == bonePos)
        {
            m_TruePos = true;
        }
    }

    void OnTriggerExit(Collider collider)
    {
        if (collider.gameObject == bonePos)
        {
            m_TruePos = false;
        }
    }
}
