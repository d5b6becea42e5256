/*
 * Tweezers that pull bee stings one at a time. On use they cast a ray from the tool along the
 * pointer ray and pick the unfinished Beesting whose hit lies nearest the tweezer head on screen.
 * The pull counts toward a total taken at start from every Beesting in the scene, and then the
 * sting is pulled out. Beesting's pull-out-complete event, subscribed while enabled, ends the
 * action through OnToolComplete, which resets without going back to origin. The reset reports the
 * treatment complete only after the last sting.
 */
using UnityEngine;

public class Tweezers : DragDropTool {

    [SerializeField] private LayerMask m_LayerMask;
    [SerializeField] private Transform m_Head;

    private Animator m_Animator;
    private BindMesh m_BindMesh;
    private int m_PullOutTime;
    private int m_PullOutMax;

    /// <summary>
    /// With backOrigin false the tool is put back here: it unbinds, restores scale, parent and
    /// rotation, resets each ResetPosRos child and starts the ToolFly flight home.
    /// </summary>
    public override void ResetTool(bool backOrigin = true)
    {
        base.ResetTool(backOrigin);

        if (!backOrigin)
        {
            BindMesh bindMesh = GetComponent<BindMesh>();
            if (null != bindMesh)
                bindMesh.working = false;

            // Reset Tool Scale
            transform.GetChild(0).localScale = m_SelectorScale;

            transform.parent = oldParent;
            transform.localEulerAngles = originRos;
            ResetPosRos[] components = GetComponentsInChildren<ResetPosRos>();
            for (int i = 0; i < components.Length; i++)
            {
                components[i].ResetWork();
            }

            // Move back to old parent.
            GetComponent<ToolFly>().StartBack();
        }

        GetComponent<Collider>().enabled = true;
        // Reset Animation
        m_Animator.ResetTrigger("Reset");

        // m_BindMesh is the sting's BindMesh from the last pull, so it is unbound here as well.
        if (null != m_BindMesh)
            m_BindMesh.working = false;

        if (isActioning) ToolActionComplete();
        // E.g. with 3 stings, the first two resets play PullReactionComplete on the animal, and
        // the third reports the treatment complete.
        if (m_PullOutTime == m_PullOutMax)
            animal.OnTreatToolComplete(this);
        else
        {
            AnimalBase.Instance.GetAnimator.ResetTrigger(AnimalBase.Instance.ToolAnimTrigger);
            AnimalBase.Instance.GetAnimator.SetTrigger("PullReactionComplete");
        }
    }

    protected override void OnTool(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        // The ray keeps the pointer's direction but starts at the tool, so hits are searched along
        // that line from the tweezers.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        ray.origin = transform.position;
        RaycastHit[] hits = Physics.RaycastAll(ray, float.PositiveInfinity, m_LayerMask);

        Beesting beesting = null;
        int index = -1;
        // Distances are in screen pixels with depth set to zero, so the sting nearest the head on
        // screen wins whatever its depth.
        float screenDistance = float.MaxValue;
        Vector3 headPos = Camera.main.WorldToScreenPoint(m_Head.position);
        headPos.z = 0;

        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].collider.CompareTag(triggerTag))
            {
                var tempBS = hits[i].transform.GetComponentInParent<Beesting>();
                if (null != tempBS && !tempBS.TreatComplete)
                {
                    Vector3 screenPoint = Camera.main.WorldToScreenPoint(hits[i].transform.position);
                    screenPoint.z = 0;
                    float distance = Vector3.Distance(headPos, screenPoint);
                    if (distance < screenDistance)
                    {
                        beesting = tempBS;
                        index = i;
                        screenDistance = distance;
                    }
                }
            }
        }

        // A touch with no unfinished sting in line returns before the count, the progress or any
        // state changes.
        if (index == -1)
            return;

        m_PullOutTime++;
        // Progress is the pull count over the total, e.g. 2 of 4 gives 0.5.
        StatusBar.Instance.SetProgress(type, (float)m_PullOutTime / m_PullOutMax);

        ToolActionStart();
        // After the last pull, the tool leaves the animal's treat list before the treatment check
        // runs.
        if (m_PullOutTime == m_PullOutMax)
        {
            animal.RemoveTreatTool(this);
            animal.CheckTreatComplete();
        }
        animal.OnTreatTool(this);
        HintListener.Instance.ListenInput(this);
        GetComponent<Collider>().enabled = false;
        // Random.Range with ints excludes its upper bound, so this fires PullReaction1 or
        // PullReaction2.
        AnimalBase.Instance.GetAnimator.SetTrigger("PullReaction" + Random.Range(1, 3));
        AnimalLookAt.Instance.NotLookAt();

        m_BindMesh = hits[index].transform.GetComponentInParent<BindMesh>();
        m_BindMesh.working = true;

        beesting.PullOut();

        m_Animator.SetTrigger("Close");
    }

    protected override void OnToolComplete()
    {
        m_Animator.SetTrigger("CloseEnd");
        ResetTool(false);
    }

    protected override void TouchStart(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        base.TouchStart(gesture);
        m_Animator.SetTrigger("Open");
        // Clears reaction triggers left over from the previous pull before a new grip.
        AnimalBase.Instance.GetAnimator.ResetTrigger("PullReaction1");
        AnimalBase.Instance.GetAnimator.ResetTrigger("PullReaction2");
        AnimalBase.Instance.GetAnimator.ResetTrigger("PullReactionComplete");
        AutoRelease(gesture);
    }

    protected override void TouchDown(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        base.TouchDown(gesture);
        AutoRelease(gesture);
    }

    protected override void TouchUp(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        base.TouchUp(gesture);
        m_Animator.SetTrigger("Reset");
        AnimalBase.Instance.GetAnimator.ResetTrigger(AnimalBase.Instance.ToolAnimTrigger);
        AutoRelease(gesture);
    }

    protected override bool DecideTouchUp(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        m_Animator.SetTrigger("Reset");
        AnimalBase.Instance.GetAnimator.ResetTrigger(AnimalBase.Instance.ToolAnimTrigger);
        return base.DecideTouchUp(gesture);
    }

    /// <summary>
    /// The subscription lives only while enabled, so a disabled tool ignores pull-out events.
    /// </summary>
    private void OnEnable()
    {
        Beesting.EventPullOutComplete += OnToolComplete;
    }

    private void OnDisable()
    {
        Beesting.EventPullOutComplete -= OnToolComplete;
    }

    protected override void OnAwake()
    {
        type = ToolType.Tweezers;
        toolName = "Tweezers";
    }

    protected override void OnStart()
    {
        m_Animator = GetComponentInChildren<Animator>();
        m_PullOutTime = 0;
        // The total is fixed at start; stings added to the scene later are not counted.
        m_PullOutMax = FindObjectsOfType<Beesting>().Length;
    }

}
