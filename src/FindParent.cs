/*
 * Reparents this object under the parent field at Awake, OnEnable or Start, as chosen by m_DoTime.
 * It can also zero the local position and rotation and reset the scale.
 */
using UnityEngine;

public class FindParent : MonoBehaviour
{
    enum DoTime//寻找对应的初始化时间
    {
        Awake,
        OnEnable,
        Start
    }

    [SerializeField]
    private Transform parent;//寻找的地方

    [SerializeField]
    private bool isResetPosRos;//如果要重置位置，則开启可设定为零
    [SerializeField]
    private bool m_ResetScale;//重设缩放
    //触发时间
    [SerializeField]
    DoTime m_DoTime;

    /// <summary>
    /// 初始化
    /// </summary>
    void Init() 
    {
        // A null parent moves the object to the scene root.
        transform.parent = parent;
        if (isResetPosRos)
        {
            transform.localPosition = Vector3.zero;
            transform.localEulerAngles = Vector3.zero;
        }
        if (m_ResetScale)
        {
            transform.localScale = Vector3.one;
        }
    }

    void Awake()
    {
        if(m_DoTime == DoTime.Awake)
            Init();
    }

    /// <summary>
    /// With OnEnable timing, Init runs on every enable, reapplying the parent and any resets each
    /// time.
    /// </summary>
    void OnEnable() 
    {
        if (m_DoTime == DoTime.OnEnable)
            Init();
    }

    void Start()
    {
        if (m_DoTime == DoTime.Start)
            Init();
    }
}
