/*
 * Static pairs of Fabric calls: entering the waiting room plays ventilator and music, and leaving
 * fades both out. The ending music has its own play and fade-out pair.
 */
using UnityEngine;

public class WaitingRoomAudio {
    public static void EnterWaitingRoom()
    {
        FabricAudio.Instance.Play("ventilator");
		FabricAudio.Instance.Play("music");
    }

    public static void ExitWaitingRoom()
    {
        FabricAudio.Instance.FadeOut("music");
        FabricAudio.Instance.FadeOut("ventilator");
    }

    public static void EnterEnding()
    {
        FabricAudio.Instance.Play("endingMusic");
    }

    public static void ExitEnding()
    {
        FabricAudio.Instance.FadeOut("endingMusic");
    }
}
