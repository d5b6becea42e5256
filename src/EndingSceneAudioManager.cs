/*
 * Starts the ending music when the scene starts and fades it out when this object is disabled.
 */
using UnityEngine;

/// <summary>
/// 結尾場景音效管理
/// </summary>
public class EndingSceneAudioManager : MonoBehaviour {

    void Start()
    {
        WaitingRoomAudio.EnterEnding();
    }

    void OnDisable()
    {
        WaitingRoomAudio.ExitEnding();
    }

}
