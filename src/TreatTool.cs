/*
 * Base behaviour for a draggable care tool: a finger press lifts it out of its slot, dragging
 * moves it, and releasing either applies it or sends it back. Start registers this instance's
 * start, down and up handlers in the static TouchTable under its object name plus "0", and the
 * input router looks handlers up there. Picking sets the shared CurrentTool, reparents the tool
 * under the animal and raises the static events. Releasing runs DecideTouchUp, which can reject a
 * wrong tool, and then ToolBackOriginPos and the TouchUp hook. Subclasses hook in through the
 * Decide*, Touch*, OnAwake, OnStart and reset virtuals.
 */
using UnityEngine;
using UnityEngine.UI;
using HedgehogTeam.EasyTouch;
using System.Collections.Generic;
public class TreatTool : MonoBehaviour
{
    /// <summary>
    /// Events shared by every tool. Subscribers receive the tool that fired. EventOnTouchStart
    /// fires once per pick, from inside PickUpTool.
    /// </summary>
    public static event System.Action<TreatTool> EventOnTouchStart, EventOnTouchDown, EventOnTouchUp;
    /// <summary>
    /// The one tool being held, shared by all instances. PickUpTool replaces it and resets the
    /// previous tool. The reset methods clear it only while it still points at their own tool.
    /// </summary>
    public static TreatTool CurrentTool;
    /// <summary>
    /// Keys are object name + finger index + event name, for example "Tool0TouchDown". Because the
    /// table is static, its entries outlive any single instance.
    /// </summary>
    public static Dictionary<string, OnTouchHandle> TouchTable = new Dictionary<string, OnTouchHandle>();

    /// <summary>
    /// State for the swipe tests. A swipe in a new direction arms isOnceSwipe and records
    /// touchPoint_Old as the start point.
    /// </summary>
    private bool isOnceSwipe = false;
    private Vector2 touchPoint_Old;
    private EasyTouch.SwipeDirection esd_Old;
    [HideInInspector]
    public Transform oldParent;
    protected Vector3 originRos;

    /// <summary>
    /// When true, ResetDeafultPickAndFollowAnim restores the four animation names. When false, that
    /// call does nothing.
    /// </summary>
    [SerializeField] bool m_ResetDefaultAnim;
    [SerializeField] protected string m_PickWorryAnim = "FollowWorry";
    [SerializeField] protected string m_PickHappyAnim = "FollowHappy";
    [SerializeField] protected string m_FollowWorryAnim = "FollowWorry";
    [SerializeField] protected string m_FollowHappyAnim = "FollowHappy";
    public string PickWorryAnim { get { return m_PickWorryAnim; } }
    public string PickHappyAnim { get { return m_PickHappyAnim; } }
    public string FollowWorryAnim { get { return m_FollowWorryAnim; } }
    public string FollowHappyAnim { get { return m_FollowHappyAnim; } }
    public void ResetDeafultPickAndFollowAnim()
    {
        if (!m_ResetDefaultAnim) return;
        m_PickWorryAnim = "FollowWorry";
        m_FollowWorryAnim = "FollowWorry";
        m_PickHappyAnim = "FollowHappy";
        m_FollowHappyAnim = "FollowHappy";
    }
    [HideInInspector]
    public ToolType type;
    [HideInInspector]
    public string toolName;
    [HideInInspector]
    public float progressValue;
    protected LayerMask layerMask;
    protected AnimalBase animal;
    /// <summary>
    /// isUse stays true from pick-up until the tool is reset or its return completes. isActioning
    /// spans ToolActionStart to ToolActionComplete and blocks release in DecideTouchUp.
    /// </summary>
    public bool isUse = false;
    public bool isActionComplete = true;
    public bool isActioning = false;

    public string triggerTag = "Treat";
    /// <summary>
    /// The value is multiplied by Screen.width, so on a 1080-pixel-wide screen a swipe must cover
    /// more than 86.4 pixels.
    /// </summary>
    float m_SwipeDistancePer = 0.08f;//滑動判斷最小距離
    /// <summary>
    /// Start multiplies this by Screen.width, turning it into pixels per second: 0.15 × 1080 = 162.
    /// </summary>
    float swipeSpeed = 0.15f;//滑動速度
    protected float followSpeed = 0.7f;
    float fingerOffset = 0.1f;
    [SerializeField]
    float m_Scale = 1f;
    [SerializeField]
    bool m_IsControlToolSelector = false;
    [HideInInspector]
    public Vector3 m_SelectorScale;
    private Vector3 m_PickUpScale;
    private WardrobeSwipeControl wardrobeSelector;
    private Vector2 vec1;
    protected bool isTouchStart;
    private bool isMoveToolSelector;
    protected bool isVerticalMove = true, isHorizontalMove = true;
    /// <summary>
    /// touchtime counts the seconds a finger rests without moving. The limits are angles in
    /// degrees.
    /// </summary>
    private float touchtime = 0, limitV = 45, limitH = 45;
    /// <summary>
    /// Finger indices that already picked this tool. PickUpTool ignores repeats from the same
    /// finger until On_TouchUp removes it.
    /// </summary>
    private List<int> picking = new List<int>();
    /// <summary>
    /// Full reset, called by OnPickedOthers when another tool is picked. With returnOriginPos the
    /// tool snaps straight back to its slot with no flight. In every case it then clears
    /// CurrentTool if it is this tool, clears the animal trigger and resets the use flags.
    /// </summary>
    public virtual void ResetTool(bool returnOriginPos = true)
    {
        if (returnOriginPos)
        {
            BindMesh bm = GetComponent<BindMesh>();
            if (bm != null)
                bm.working = false;
            // Child 0 is the visible model, so scale changes go there.
            transform.GetChild(0).localScale = m_SelectorScale;
            transform.parent = oldParent;
            transform.localPosition = Vector3.zero;
            transform.localEulerAngles = originRos;
            ResetPosRos[] rp = transform.GetComponentsInChildren<ResetPosRos>();
            for (int i = 0; i < rp.Length; i++)
            {
                rp[i].ResetWork();
            }
        }
        if (TreatTool.CurrentTool == this) TreatTool.CurrentTool = null;
        animal.ResetTrigger(toolName);
        followSpeed = 0.7f;
        isActioning = false;
        isActionComplete = true;
        isUse = false;
    }


    //enable swipe 1 time and record original point
    protected bool IsOnceSwipe(Gesture gesture)
    {
        float distance = gesture.deltaPosition.magnitude;//滑動距離
        // deltaTime is in seconds, so speed is in pixels per second and compares with swipeSpeed
        // after Start's scaling.
        float speed = distance / gesture.deltaTime;//滑動速度
        // The start point is reset only when the swipe direction changes. Later frames in the same
        // direction keep the first start point.
        if (gesture.swipe != EasyTouch.SwipeDirection.Other && esd_Old != gesture.swipe)
        {
            isOnceSwipe = true;
            esd_Old = gesture.swipe;
            touchPoint_Old = gesture.position;
        }

        // The swipe fires once the finger is farther than m_SwipeDistancePer of the screen width
        // from the start and moving faster than swipeSpeed. The test then disarms, and because
        // esd_Old still holds the direction, only a change of direction can re-arm it.
        if (isOnceSwipe && Vector3.Distance(touchPoint_Old, gesture.position) > Screen.width * m_SwipeDistancePer && speed > swipeSpeed)
        {
            isOnceSwipe = false;
            HintListener.Instance.ListenAction(this);
            return true;
        }
        return false;
    }
    bool onceSwipeHitGo = false;
    /// <summary>
    /// Like the other overload, but the tool must also cross a Treat trigger at some frame of the
    /// armed swipe. The first hit is stored in hit and kept until the swipe completes. The method
    /// returns true only if such a hit was recorded, but it disarms either way.
    /// </summary>
    protected bool IsOnceSwipe(Gesture gesture, ref RaycastHit hit)
    {
        float distance = gesture.deltaPosition.magnitude;
        float speed = distance / gesture.deltaTime;
        if (gesture.swipe != EasyTouch.SwipeDirection.Other && esd_Old != gesture.swipe)
        {
            isOnceSwipe = true;
            esd_Old = gesture.swipe;
            touchPoint_Old = gesture.position;
        }
        RaycastHit h = new RaycastHit();
        if (isOnceSwipe && !onceSwipeHitGo && IsTriggerToolTrigger(gesture, out h))
        {
            hit = h;
            onceSwipeHitGo = true;
        }
        if (isOnceSwipe && Vector3.Distance(touchPoint_Old, gesture.position) > Screen.width * m_SwipeDistancePer && speed > swipeSpeed)
        {
            bool isHit = onceSwipeHitGo;
            isOnceSwipe = false;
            onceSwipeHitGo = false;
            if (isHit)
            {
                HintListener.Instance.ListenAction(this);
            }
            return isHit;
        }
        return false;
    }


    /// <summary>
    /// The ray takes its direction from the camera through the finger but starts at the tool's
    /// position. So it tests what lies beyond the tool along the view, and any collider on the
    /// TreatTrigger layer counts regardless of tag.
    /// </summary>
    protected bool IsTrigger(Gesture gesture)
    {
        Ray ray = Camera.main.ScreenPointToRay(gesture.position);
        ray.origin = transform.position;
        RaycastHit[] hits = Physics.RaycastAll(ray, Mathf.Infinity, layerMask);
        if (hits == null || hits.Length == 0)
            return false;
        return true;
    }

    /// <summary>
    /// Uses the same ray but requires a collider tagged triggerTag.
    /// </summary>
    protected bool IsTriggerToolTrigger(Gesture gesture)
    {
        Ray ray = Camera.main.ScreenPointToRay(gesture.position);
        ray.origin = transform.position;
        RaycastHit[] hits = Physics.RaycastAll(ray, Mathf.Infinity, layerMask);
        if (hits == null || hits.Length == 0) //射線打不到任何東西
        {
            return false;
        }
        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].collider.CompareTag(triggerTag))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Returns the first tagged hit in RaycastAll order, which is not sorted by distance. On
    /// failure hit stays default.
    /// </summary>
    protected bool IsTriggerToolTrigger(Gesture gesture, out RaycastHit hit)
    {
        Ray ray = Camera.main.ScreenPointToRay(gesture.position);
        ray.origin = transform.position;
        hit = new RaycastHit();
        RaycastHit[] hits = Physics.RaycastAll(ray, Mathf.Infinity, layerMask);
        if (hits == null || hits.Length == 0) //射線打不到任何東西
        {
            return false;
        }
        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].collider.CompareTag(triggerTag))
            {
                hit = hits[i];
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Moves the tool toward the point from AnimalLookAt, raised by fingerOffset. With followSpeed
    /// 0.7 each call covers 70% of the remaining gap. When value is false the animal stops looking
    /// after the point is computed.
    /// </summary>
    protected Vector3 EyeLookAtTool(Gesture gesture, AnimalBase animal, bool value)
    {
        Vector3 pos = AnimalLookAt.Instance.LookAt(gesture, value);
        transform.position = Vector3.Lerp(transform.position, pos + Vector3.up * fingerOffset, followSpeed);
        if (!value)
            AnimalLookAt.Instance.NotLookAt();
        return pos;
    }
    /// <summary>
    /// Snaps back like ResetTool(true) but leaves isUse, the action flags and CurrentTool as they
    /// are, and hands the hint listener back to input mode.
    /// </summary>
    protected void ResetToolNotComplete()
    {
        BindMesh bm = transform.GetComponent<BindMesh>();
        if (bm != null)
            bm.working = false;
        transform.GetChild(0).localScale = m_SelectorScale;
        transform.parent = oldParent;
        transform.localPosition = Vector3.zero;
        transform.localEulerAngles = originRos;
        ResetPosRos[] rp = transform.GetComponentsInChildren<ResetPosRos>();
        for (int i = 0; i < rp.Length; i++)
        {
            rp[i].ResetWork();
        }
        animal.ResetTrigger(toolName);
        followSpeed = 0.7f;
        HintListener.Instance.ListenInput(this);
    }
    /// <summary>
    /// With back true, the slot scale, parent and rotation are restored and ToolFly animates the
    /// return. localPosition is zeroed only in ToolBackOriginPosComplete. With back false,
    /// completion runs at once.
    /// </summary>
    protected void ToolBackOriginPos(bool back = true)
    {
        if (back)
        {
            transform.GetChild(0).localScale = m_SelectorScale;
            transform.parent = oldParent;
            transform.localEulerAngles = originRos;
        }
        ResetPosRos[] rp = transform.GetComponentsInChildren<ResetPosRos>();
        for (int i = 0; i < rp.Length; i++)
        {
            rp[i].ResetWork();
        }
        // Only the current tool goes on. Any other tool gets just the ResetPosRos reset and, with
        // back true, the reparenting.
        if (TreatTool.CurrentTool != this) return; 
        TreatTool.CurrentTool = null;
        followSpeed = 0.7f;
        if (back)
        { GetComponent<ToolFly>().StartBack(); }
        else { ToolBackOriginPosComplete(); }
        HintListener.Instance.ListenInput(this);

    }
    /// <summary>
    /// Clears isUse, so the tool can be picked again only after the return has finished.
    /// </summary>
    public virtual void ToolBackOriginPosComplete()
    {
        transform.localPosition = Vector3.zero;
        isUse = false;
        isActionComplete = true;
    }
    /// <summary>
    /// Marks an action in progress. ToolActionComplete clears only isActioning, so isActionComplete
    /// stays false until a reset or a completed return.
    /// </summary>
    protected virtual void ToolActionStart()
    {
        isActioning = true;
        isActionComplete = false;
    }
    protected void ToolActionComplete()
    {
        isActioning = false;
    }

    /// <summary>
    /// The guards run in this order: finger already picking, pick already started, gesture on
    /// another object, subclass veto, selector locked, tool already in use. A previous CurrentTool
    /// is notified and reset through OnPickedOthers before this tool takes its place.
    /// </summary>
    private void PickUpTool(Gesture gesture)
    {
        if (picking.Contains(gesture.fingerIndex)) return;
        if (isTouchStart)
            return;
        if (gesture.pickedObject != gameObject) //gesture作用的Object非本物件
        {
            return;
        }
        if (!DecideTouchStart(gesture))
            return;
        if (!ToolSelector.Instance.CanPickTool)
            return;
        if (isUse)
            return;
        isUse = true;
        if (CurrentTool != this && CurrentTool!= null)
        {
            OnPickedItemChange(CurrentTool, this);
            CurrentTool.OnPickedOthers();
        }

        CurrentTool = this;

        if (!picking.Contains(gesture.fingerIndex))
            picking.Add(gesture.fingerIndex);
        animal.OnGetTool(this);
        if (EventOnTouchStart != null)
        {
            EventOnTouchStart(this);
        }
        TouchStart(gesture);
        if (WardrobeSwipeControl.Instance != null) WardrobeSwipeControl.Instance.isHit = false;
        // The slot rotation and parent are recorded before reparenting, because ResetTool and
        // ToolBackOriginPos restore them.
        originRos = transform.localEulerAngles;
        oldParent = transform.parent;
        transform.parent = AnimalBase.Instance.transform;
        transform.LookAt(Camera.main.transform.position);
        isTouchStart = true;
        HintListener.Instance.ListenAction(this);
    }

    private void On_TouchStart(Gesture gesture)
    {
        // touchtime is reset before the object check, so every touch start restarts the hold
        // timer.
        touchtime = 0;
        if (gesture.pickedObject != gameObject)
        {
            return;
        }
        // Starting point for the drag-angle test in On_TouchDown.
        vec1 = gesture.position;
        if (HintListener.Instance != null)
        {
            HintListener.Instance.ResetListenUserInput();
        }
    }
    /// <summary>
    /// Runs every frame while a finger is down. It first decides between picking the tool and
    /// scrolling the selector, then drags the held tool.
    /// </summary>
    private void On_TouchDown(Gesture gesture)
    {
        if (!isUse && m_IsControlToolSelector)
        {
            // Gives the angle of this frame's finger movement against the horizontal axis in
            // vertical mode, or the vertical axis otherwise. For example, in vertical mode moving
            // straight up gives 90°, which lies inside 45–135 and picks the tool. Moving right
            // gives 0° and scrolls.
            float finger_angel = isVerticalMove ? Vector2.Angle(Vector2.right, gesture.position - vec1) : Vector2.Angle(Vector2.up, gesture.position - vec1);
            float angel_limit = isVerticalMove ? limitV : limitH;
            touchtime += Time.deltaTime;
            // If the finger is still or moves exactly perpendicular, picking waits until it has
            // been held for one second.
            if (vec1 == gesture.position || finger_angel == 90)
            {
                if (touchtime < 1)
                { 
                    vec1 = gesture.position;
                    return;
                }
                isMoveToolSelector = false;
                PickUpTool(gesture);
            }
            vec1 = gesture.position;
            touchtime = 0;
            if (finger_angel > angel_limit && finger_angel < 180 - angel_limit)
            {
                // If the selector was scrolling, isTouchStart was set only to block picking, so it
                // is cleared to let PickUpTool run.
                if (isMoveToolSelector) isTouchStart = false;
                isMoveToolSelector = false;
                PickUpTool(gesture);
            }
            else
            {
                // isTouchStart is set here to block PickUpTool while scrolling. Slide runs only in
                // horizontal mode.
                isTouchStart = true;
                isMoveToolSelector = true;
                if(!isVerticalMove && isMoveToolSelector) wardrobeSelector.Slide(gesture);
                return;
            }
        }
        
        // Calling PickUpTool again is harmless because its guards return on repeats. Only the
        // current, in-use tool gets TouchDown. EventOnTouchDown fires even when DecideTouchDown
        // vetoes.
        PickUpTool(gesture);
        if (gesture.pickedObject != gameObject) //gesture作用的Object非本物件
        {
            return;
        }
        if (CurrentTool != this)
        {
            return;
        }
        if (!isUse)
        {
            return;
        }
        if (!DecideTouchDown(gesture))
        {
            if (EventOnTouchDown != null)
                EventOnTouchDown(this);
            return;
        }
        if (EventOnTouchDown != null)
            EventOnTouchDown(this);
        TouchDown(gesture);
    }


    private void On_TouchUp(Gesture gesture)
    {
        // The finger is freed every time. The release logic runs only if a pick or scroll had set
        // isTouchStart, and the isUse check skips scroll-only touches.
        if (picking.Contains(gesture.fingerIndex)) picking.Remove(gesture.fingerIndex);
        if (isTouchStart)
        {
            isTouchStart = false;
            isMoveToolSelector = false;
            if (gesture.pickedObject != gameObject) //gesture作用的Object非本物件
            {
                return;
            }
            if (CurrentTool != this)
            {
                return;
            }
            if (!isUse)
            {
                return;
            }
            if (!DecideTouchUp(gesture))
            {
                if (EventOnTouchUp != null)
                {
                    EventOnTouchUp(this);
                }
                return;
            }
            // On an accepted release the tool flies back, the animal is told and the event fires.
            // Only then does TouchUp restore the slot scale. isUse stays true until the flight
            // completes.
            ToolBackOriginPos();
            animal.OnReturnTool();
            if (EventOnTouchUp != null)
            {
                EventOnTouchUp(this);
            }
            TouchUp(gesture);
        }
        isTouchStart = false;
        isMoveToolSelector = false;
    }

    protected virtual bool DecideTouchStart(Gesture gesture)
    {
        return true;
    }
    protected virtual bool DecideTouchDown(Gesture gesture)
    {
        return true;
    }
    /// <summary>
    /// Release is rejected while an action is running. If the tool is over any TreatTrigger
    /// collider but the animal accepts its type as neither treat nor extra tool, or no collider
    /// there has the trigger tag, the tool is sent back and the animal reacts to a wrong tool. Over
    /// no trigger, the method returns true.
    /// </summary>
    protected virtual bool DecideTouchUp(Gesture gesture)
    {
        if (isActioning)
        {
            return false;
        }
        if (IsTrigger(gesture))
        {
            if (!(animal.CompareToTreatTool(type) || animal.CompareToExtraTool(type)) || !IsTriggerToolTrigger(gesture)) //工具與Animal狀態不同
            {
                ToolBackOriginPos();
                animal.GetWrongTool();
                return false;
            }
        }
        return true;
    }
    protected virtual void TouchStart(Gesture gesture)
    {
        transform.GetChild(0).localScale = m_PickUpScale;

        AnimalHappy.Instance.ToHappy();

    }
    protected virtual void TouchDown(Gesture gesture)
    {
    }
    protected virtual void TouchUp(Gesture gesture)
    {
        transform.GetChild(0).localScale = m_SelectorScale;
    }

    private void Awake()
    {
        OnAwake();
    }
    // Use this for initialization
    private void Start()
    {
        wardrobeSelector = FindObjectOfType<WardrobeSwipeControl>();
        animal = AnimalBase.Instance;
        layerMask = LayerMask.GetMask("TreatTrigger");
        // Converts the swipe speed to pixels per second for the current screen.
        swipeSpeed *= Screen.width;
        // Only finger 0 is registered directly. UserInput copies these entries for other finger
        // indices on demand.
        AddTouchTable(name + '0');
        // The authored child scale becomes the held size, and m_Scale derives the slot size from
        // it.
        m_PickUpScale = transform.GetChild(0).localScale;
        m_SelectorScale = m_PickUpScale * m_Scale;
        transform.GetChild(0).localScale = m_SelectorScale;
        OnStart();
    }


    /// <summary>
    /// Removing existing keys first lets a new instance with the same object name take over entries
    /// a previous one left in the static table.
    /// </summary>
    private void AddTouchTable(string name)
    {
        if (TouchTable.ContainsKey(name + "TouchStart"))
        {
            TouchTable.Remove(name + "TouchStart");
        }
        if (TouchTable.ContainsKey(name + "TouchDown"))
        {
            TouchTable.Remove(name + "TouchDown");
        }
        if (TouchTable.ContainsKey(name + "TouchUp"))
        {
            TouchTable.Remove(name + "TouchUp");
        }
        TouchTable.Add(name + "TouchStart", On_TouchStart);
        TouchTable.Add(name + "TouchDown", On_TouchDown);
        TouchTable.Add(name + "TouchUp", On_TouchUp);
    }
    /// <summary>
    /// Copies the finger-0 handler for another finger index. It returns false if the object name
    /// was never registered. Dictionary.Add throws on an existing key, so callers check for the key
    /// first.
    /// </summary>
    public static bool AddTouchTable(string name, int index, string eventName)
    {
        if (TouchTable.ContainsKey(name + '0' + eventName))
        {
            TouchTable.Add(name + index + eventName, TouchTable[name + '0' + eventName]);
            return true;
        }
        return false;
    }
    protected virtual void OnAwake()
    {

    }

    protected virtual void OnStart()
    {

    }
    protected virtual void OnPickedItemChange(TreatTool last, TreatTool current)
    {

    }
    /// <summary>
    /// By default a tool that loses the pick to another snaps back to its slot.
    /// </summary>
    protected virtual void OnPickedOthers()
    {
        ResetTool();
    }
    public delegate void OnTouchHandle(Gesture gesture);
}
