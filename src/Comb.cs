/*
 * Combs a set of trigger objects under triggerParent. Each counted swipe that hits one lowers that
 * object's life and adds progress. It also shows particles at the hit point for hideParticleTime
 * seconds and swaps the Blend value, so successive strokes alternate. The number of TriggerLife
 * components left under triggerParent is the completion test, read before and after each swipe.
 * Touch up, reset and completion cancel the pending hide, stop the particles and clear the Action
 * flag.
 */
using UnityEngine;

using HedgehogTeam.EasyTouch;

public class Comb : SwipeTool
{
    [SerializeField]
    private Transform triggerParent;

    RaycastHit hit;
    float progressAdd;
    /// <summary>
    /// ShowParticle moves only the parent of the first emitter, so only emitters under that parent
    /// follow the hit point.
    /// </summary>
    EllipsoidParticleEmitter[] particles;
    Animator animator;

    float hideParticleTime = 0.5f;

    void ShowParticle(Vector3 pos)
    {
        animator.SetBool("Action", true);

        particles[0].transform.parent.position = pos;
        for (int i = 0; i < particles.Length; i++)
        {
            particles[i].emit = true;
        }
    }

    void HideParticle()
    {
        animator.SetBool("Action", false);

        for (int i = 0; i < particles.Length; i++)
        {
            particles[i].emit = false;
        }
    }

    public override void ResetTool(bool backOrigin)
    {
        base.ResetTool(true);

        CancelInvoke();

        HideParticle();
        animator.SetBool("Action", false);
    }

    /// <summary>
    /// The two values swap on every swipe and the new blendMax is sent, so strokes alternate 3.42,
    /// 3.5, 3.42 and so on.
    /// </summary>
    float blendMin = 3.42f;
    float blendMax = 3.5f;
    protected override void OnTool(Gesture gesture)
    {
        // With no triggers left there is nothing to comb.
        if (triggerParent.GetComponentsInChildren<TriggerLife>().Length == 0)
        {
            return;
        }

        if (IsOnceSwipe(gesture, ref hit))
        {
            progressValue += progressAdd;
            StatusBar.Instance.SetProgress(type, progressValue);


            ToolAudio.CombSwipe();
            HintListener.Instance.ListenInput(this);

            // The collider hit by the swipe is expected to carry a TriggerLife.
            hit.collider.transform.GetComponent<TriggerLife>().DecreaseLife();

            // Cancelling first restarts the hide timer, so particles keep flowing during steady
            // swiping and stop hideParticleTime seconds after the last stroke.
            CancelInvoke();

            ShowParticle(hit.point);

            Invoke("HideParticle", hideParticleTime);

            float blendTemp = blendMin;
            blendMin = blendMax;
            blendMax = blendTemp;
            animator.SetFloat("Blend", blendMax);

			if (!isActioning)
            {
                animator.SetBool("Action", true);
                animal.OnTreatTool(this);
			}
			ToolActionStart();
        }

        // Completion depends on TriggerLife components no longer being found under triggerParent;
        // the count is read again after this swipe.
        if (triggerParent.GetComponentsInChildren<TriggerLife>().Length == 0)
        {
            OnToolComplete();
        }
    }

    protected override void OnToolComplete()
    {
        CancelInvoke();
        
        HideParticle();
        animator.SetBool("Action", false);
        base.OnToolComplete();
    }
        

    protected override void TouchUp(Gesture gesture)
    {
        CancelInvoke();
        HideParticle();
        animator.SetBool("Action", false);
    }

    protected override void OnAwake()
    {
        type = ToolType.Comb;
        toolName = "Comb";
    }

    protected override void OnStart()
    {
        particles = transform.GetComponentsInChildren<EllipsoidParticleEmitter>();
        animator = transform.GetComponentInChildren<Animator>();

        // The share comes from the life of the first TriggerLife found, e.g. life 4 gives 0.25 per
        // swipe, so at least one must exist at start.
        progressAdd = 1f / triggerParent.GetComponentInChildren<TriggerLife>().life;
    }
}
