/*
 * Worm food built on the carrot behaviour with its own Animator. Picking it plays a pick sound and
 * sets PickUp without the base touch handling. Use fires CastHappy or CastSad, chosen by
 * AnimalBase.Instance.CompleteTreatTool(), and clears the current tool. Completion shows the first
 * child again, binds the mesh and fires Completed.
 */
using UnityEngine;

public class ExtraWorm : ExtraCarrot
{
    private Animator m_Animator;

    protected override void OnToolComplete()
    {
        base.OnToolComplete();
        // Undoes the hide that the carrot completion has just done.
        transform.GetChild(0).gameObject.SetActive(true);
        GetComponent<BindMesh>().working = true;
        m_Animator.SetTrigger("Completed");
    }

    protected override void OnTool(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        base.OnTool(gesture);

        transform.GetComponent<BindMesh>().working = true;
        m_Animator.SetTrigger(AnimalBase.Instance.CompleteTreatTool() ? "CastHappy" : "CastSad");
        TreatTool.CurrentTool = null;
    }
    protected override void TouchStart(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        ToolAudio.SnailPick();
        m_Animator.SetBool("PickUp", true);
    }

    public override void ToolBackOriginPosComplete()
    {
        base.ToolBackOriginPosComplete();
        m_Animator.SetBool("PickUp", false);
    }

    public override void ResetTool(bool returnOriginPos = true)
    {
        base.ResetTool(returnOriginPos);
        m_Animator.SetBool("PickUp", false);
    }

    protected override void OnStart()
    {
        m_Animator = transform.GetComponentInChildren<Animator>();
        base.OnStart();
    }

    protected override void OnAwake()
    {
        type = ToolType.Snail;
        toolName = "Food";
    }
}
