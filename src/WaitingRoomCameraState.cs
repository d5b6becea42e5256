/*
 * Two animator state behaviours watch the waiting-room camera's current clip; once it passes 99
 * percent they switch the camera Animator off through WaitingRoomCamera, and the ending variant
 * also starts EndingSceneManager's ending animation.
 */
using ZalviRen;
using UnityEngine;

/// <summary>
/// 等待室鏡頭動畫結束後進入結局動畫
/// </summary>
public class WaitingRoomCameraState_Ending : StateMachineBehaviour
{
    bool m_Action;

    /// <summary>
    /// 動畫播放完，播放場景動畫
    /// </summary>
    /// <param name="animator">Animator.</param>
    /// <param name="stateInfo">State info.</param>
    /// <param name="layerIndex">Layer index.</param>
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // m_Action latches the first pass beyond 0.99 and is never cleared, so later updates,
        // including looped playback where normalizedTime goes above 1, don't repeat the handover.
        if (!m_Action && stateInfo.normalizedTime > 0.99f)
        {
            m_Action = true;
            WaitingRoomCamera.Instance.DisableAnimator();
            EndingSceneManager.Instance.PlayEndingAnimation();
        }
    }
}

public class WaitingRoomCameraState_Normal : StateMachineBehaviour
{
    bool m_Action;

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!m_Action && stateInfo.normalizedTime > 0.99f)
        {
            m_Action = true;
            WaitingRoomCamera.Instance.DisableAnimator();
        }
    }
}
