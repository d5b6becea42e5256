/*
 * Applies a bandage in mesh steps. Each counted swipe raises bandageTimer and adds 1/bandageMax to
 * progress. It sets every child mesh to bandageTimer/bandageMax, advances meshAnimation and fires
 * the animal animator trigger named toolName. Completion is reported in the same call that reaches
 * bandageMax.
 */
using UnityEngine;

using HedgehogTeam.EasyTouch;

public class BandageMeshAnim : SwipeTool
{
    [SerializeField]
    private MeshAnimationGo meshAnimation;

    [SerializeField]
    private int bandageMax;

    [SerializeField]
    private int bandageTimer;

    float progressAdd;

    MeshAnimationGo[] m_BandageMesh;

    public override void ResetTool(bool backOrigin = true)
    {
        base.ResetTool(true);

        // Always returns to origin whatever the argument, and clears any pending toolName trigger
        // so the animal does not play the bandage animation after a reset.
        AnimalBase.Instance.GetAnimator.ResetTrigger(toolName);
    }


    protected override void OnTool(Gesture gesture)
    {
        // Swipes after the last step are ignored.
        if (bandageTimer == bandageMax)
        {
            return;
        }

        if (IsOnceSwipe(gesture))
        {
            progressValue += progressAdd;
            StatusBar.Instance.SetProgress(type, progressValue);

            bandageTimer++;
            for (int i = 0; i < m_BandageMesh.Length; i++)
            {
                m_BandageMesh[i].MeshAt((float)bandageTimer / (float)bandageMax);
            }

            meshAnimation.NextMesh();
            AnimalBase.Instance.GetAnimator.SetTrigger(toolName);
            ToolAudio.BandageSwipe();
            HintListener.Instance.ListenInput(this);

            if (!isActioning)
            {
                animal.OnTreatTool(this);
            }
            ToolActionStart();
        }

        // Example: with bandageMax 5, the fifth swipe sets every mesh to 1.0 and completes the
        // tool in this same call.
        if (bandageTimer == bandageMax)
        {
            OnToolComplete();
        }
    }

    protected override void OnAwake()
    {
        type = ToolType.Bandage;
        toolName = "Bandage";
    }

    protected override void OnStart()
    {
        progressAdd = 1f / bandageMax;

        m_BandageMesh = transform.GetComponentsInChildren<MeshAnimationGo>();
    }
}
