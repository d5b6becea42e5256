/*
 * Plaster tool whose child animator plays pick-up, pick-down and action clips. Releasing it
 * correctly over its trigger applies it; in Disable mode its renderers are hidden and a skin
 * plaster object is shown instead. Applying starts a coroutine that waits for the "Action" clip to
 * end and the animal's animation to finish, then completes the tool. Setup is delayed half a
 * second after start, when the plaster box child is moved out and the animator is found.
 */
using System.Collections;
using UnityEngine;

public class Plaster : DragDropTool
{
    [SerializeField]
    GameObject m_SkinPlaster;

    /// <summary>
    /// Animation only plays the action clip; Disable also swaps the tool's look for m_SkinPlaster.
    /// </summary>
    enum ToolReaction
    {
        Animation,
        Disable,
    }

    [SerializeField]
    ToolReaction m_Reaction;

    Animator animator;

    /// <summary>
    /// The backOrigin argument is not passed on: the base always gets false.
    /// </summary>
    public override void ResetTool(bool backOrigin = false)
    {
        base.ResetTool(false);
        animator.SetTrigger("PickDown");
    }

    protected override void OnTool(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        base.OnTool(gesture);
        ToolAudio.PlasterApply();
        transform.GetComponent<Collider>().enabled = false;
        switch (m_Reaction)
        {
            case ToolReaction.Animation:
                animator.SetTrigger("Action");
                break;
            case ToolReaction.Disable:
                animator.SetTrigger("Action");

                // Passing true also collects renderers on inactive children, so they are turned
                // off too.
                Renderer[] renders = transform.GetComponentsInChildren<Renderer>(true);
                for (int i = 0, length = renders.Length; i < length; ++i)
                {
                    renders[i].enabled = false;
                }
                m_SkinPlaster.SetActive(true);
                break;
        }
    }

    protected override void OnToolComplete()
    {
        ResetTool(true);

        BindMesh bind = GetComponent<BindMesh>();
        if (bind != null)
        {
            // Sets working again; base OnTool already set it when the plaster was applied.
            bind.working = true;
        }
        animal.OnTreatToolComplete(this);
    }

    protected override void TouchStart(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        // The pick-up trigger fires before the base handling; TouchUp likewise fires pick-down
        // first.
        animator.SetTrigger("PickUp");
        base.TouchStart(gesture);
        AutoRelease(gesture);
    }

    protected override void TouchDown(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        base.TouchDown(gesture);

        AutoRelease(gesture);
    }

    protected override void TouchUp(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        animator.SetTrigger("PickDown");
        base.TouchUp(gesture);

        AutoRelease(gesture);
    }

    /// <summary>
    /// Replaces the base decision entirely instead of falling back to it.
    /// </summary>
    protected override bool DecideTouchUp(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        if (isActioning)
        {
            return false;
        }

        if (animal.CompareToTreatTool(type) && IsTriggerToolTrigger(gesture))
        {
            OnTool(gesture);
            return false;
        }

        if (IsTrigger(gesture))
        {
            // && binds tighter than ||, so a tool the animal wants for nothing, or any tool not
            // over the tool trigger, is sent back and reported as wrong. Example: an accepted
            // extra tool released over the tool trigger fails both sides, and the method returns
            // true.
            if (!animal.CompareToTreatTool(type) && !animal.CompareToExtraTool(type) || !IsTriggerToolTrigger(gesture))
            {
                animator.SetTrigger("PickDown");
                ToolBackOriginPos(true);
                animal.GetWrongTool();
                return false;
            }
        }

        return true;
    }

    void Update()
    {
        // Completion is handled by the coroutine started in ToolActionStart, not here.
        SetBarProgressValue();
    }

    protected override void ToolActionStart()
    {
        base.ToolActionStart();

        StartCoroutine(WaitForActionComplete());
    }

    /// <summary>
    /// Three waits of one frame each: the "Action" state must start, its clip must pass 99%, and
    /// the animal's animation must finish.
    /// </summary>
    IEnumerator WaitForActionComplete()
    {
        while (!animator.GetCurrentAnimatorStateInfo(0).IsName("Action"))
        {
            yield return null;
        }

        while (animator.GetCurrentAnimatorStateInfo(0).normalizedTime <= 0.99f)
        {
            yield return null;
        }

        while (!animal.CheckAnimationComplete())
        {
            yield return null;
        }

        OnToolComplete();
    }

    protected override void OnAwake()
    {
        type = ToolType.Plaster;
        toolName = "Plaster";
    }

    protected override void OnStart()
    {
        // Delayed by half a second; animator stays null until OnStartEnd runs.
        Invoke("OnStartEnd", 0.5f);
    }

    void OnStartEnd()
    {
        // The box leaves this hierarchy first, so the Animator search below only covers what stays
        // under the tool.
        transform.GetChild(0).Find("D07_PlasterBox_Main").parent = transform.parent;
        animator = transform.GetComponentInChildren<Animator>();
    }
}
