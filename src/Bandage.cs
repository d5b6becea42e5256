/*
 * Wraps a bandage in fixed steps by holding the Animator at step boundaries. Each counted swipe in
 * OnTool raises actionIndex, adds an equal share of progress and lets the clip run.
 * ToolHealPlayAnimation freezes the clip by setting speed to 0 once its normalized time passes the
 * current boundary. Update keeps calling it while the animal is in one of four states, so the
 * freeze happens on the frame the boundary is crossed. After the last step the clip runs to its
 * end and CheckToolComplete fires completion. OnStart must run first, because it derives the step
 * length, the progress share and the mesh list.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class Bandage : SwipeTool
{
    [SerializeField]
    private GameObject cure_Grp;

    [SerializeField]
    private Animator actionAnimator;

    [SerializeField]
    private int actionTime = 9;

    /// <summary>
    /// Counts swipes from 0 up to actionTime; the clip may play up to actionStepLength *
    /// actionIndex.
    /// </summary>
    private int actionIndex;
    private float actionStepLength;
    private float progressAdd;

    [SerializeField]
    private float normalizedTime = 1.0f;

    MeshAnimationGo[] m_BandageMesh;

    void ToolHealPlayAnimation()
    {
        float currentTime = actionAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime;

        // Example: normalizedTime 1 and actionTime 9 give a step of about 0.111, so after the
        // third swipe the clip plays to about 0.333 and then falls into the else branch, which
        // stops it.
        if (currentTime < actionStepLength * actionIndex)
        {
            actionAnimator.speed = 1;

            // 切 Mesh
            if (currentTime > actionStepLength * m_BandageMesh[0].MeshIndex)
            {
                // Meshes change only once the clip has passed the boundary of the first mesh's
                // MeshIndex, and every mesh gets the same fraction, e.g. 3/9 after the third
                // swipe.
                for (int i = 0; i < m_BandageMesh.Length; i++)
                {
                    m_BandageMesh[i].MeshAt((float)actionIndex / (float)actionTime);
                }
            }
        }
        else if (actionIndex >= actionTime)
        {
            // Once every step is used, the clip plays through so CheckToolComplete can see it
            // reach the threshold.
            actionAnimator.speed = 1;
        }
        else
        {
            actionAnimator.speed = 0;
        }
    }

    void CheckToolComplete()
    {   
        // The 0.01 margin makes completion fire at 0.99 with the default normalizedTime of 1.
        if (actionAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime > normalizedTime - 0.01f)
        {
            OnToolComplete();
        }
    }

    protected override void OnTool(Gesture gesture)
    {
        // Swipes after the last step are ignored, so progress stops at actionTime shares.
        if (actionIndex == actionTime)
        {
            return;
        }

        if (IsOnceSwipe(gesture))
        {
            progressValue += progressAdd;
            StatusBar.Instance.SetProgress(type, progressValue);

            HintListener.Instance.ListenInput(this);
            actionIndex++;
            ToolHealPlayAnimation();
            cure_Grp.SetActive(true);

            ToolAudio.BandageSwipe();
            if (!isActioning)
            {
                animal.OnTreatTool(this);
            }
            ToolActionStart();
        }
    }

    protected override bool DecideTouchUp(Gesture gesture)
    {
        // After the last step but before completion, releasing sends the tool back and returns
        // false instead of using the base decision.
        if (actionIndex == actionTime && !isComplete)
        {
            ToolBackOriginPos(true);
            return false;
        }
        return base.DecideTouchUp(gesture);
    }

    void Update()
    {
        {
            switch (animal.state)
            {
                case AnimalState.Idel:
                case AnimalState.FollowWorry:
                case AnimalState.Treat:
                case AnimalState.Cure:

                    if (actionIndex != 0)
                    {
                        ToolHealPlayAnimation();
                    }
                    break;
            }
        }

        // Completion is polled each frame only between the last swipe and completion.
        if (!isComplete && actionIndex == actionTime)
        {
            CheckToolComplete();
        }
    }

    protected override void OnAwake()
    {
        type = ToolType.Bandage;
        toolName = "Bandage";
    }

    protected override void OnStart()
    {
        cure_Grp.SetActive(false);

        actionAnimator.speed = 0;

        // Splits the clip's normalized range into actionTime equal segments.
        actionStepLength = normalizedTime / actionTime;

        m_BandageMesh = transform.GetComponentsInChildren<MeshAnimationGo>();

        progressAdd = 1f / actionTime;
    }
}
