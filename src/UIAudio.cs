/*
 * Holds the UI sound cues for menu buttons and posts them as Fabric events. Instance is set in
 * Awake and cleared on destroy. PlayClick is static and works without an instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAudio : MonoBehaviour {

    public static UIAudio Instance;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    public static void PlayClick()
    {
        FabricAudio.Instance.Play("UIclick");
    }
    public void ToDummyPage()
    {
        FabricAudio.Instance.FadeOut("intro");
        FabricAudio.Instance.FadeOut("atmo/outdoor");
    }

    public void IntroSkip()
    {
        FabricAudio.Instance.FadeOut("intro");
    }

    public void StartButton()
    {
        // Invoke calls OutDoorFadeOut by name after 0.6 seconds, so renaming that method would
        // silently drop the fade.
        Invoke("OutDoorFadeOut", 0.6f);
        FabricAudio.Instance.Play("elevator");
    }


    public void ExitOK()
    {
        // Fades out the waiting room music and ventilator.
        WaitingRoomAudio.ExitWaitingRoom();
    }

    public void Credits()
    {
        FabricAudio.Instance.FadeOut("atmo/outdoor");
        FabricAudio.Instance.Play("musicCredits");
    }

    public void CreditsBackButton()
    {
        FabricAudio.Instance.FadeOut("musicCredits");
    }

    void OutDoorFadeOut()
    {
        FabricAudio.Instance.FadeOut("atmo/outdoor");
    }
}
