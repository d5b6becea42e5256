/*
 * Static helpers that post Fabric events for the intro, the menu atmosphere and the credits.
 */
using UnityEngine;

/// <summary>
/// 片頭、目錄音效管理
/// </summary>
public class IntroMenuAudio {
    /// <summary> 播放 片頭 </summary>
    public static void PlayIntro()
    {
        FabricAudio.Instance.Play("intro");
    }

    /// <summary> 播放 目錄 </summary>
    public static void PlayMenu()
    {
        FabricAudio.Instance.Play("atmo/outdoor");
    }

    public static void PlayCreditsSpider()
    {
        FabricAudio.Instance.Play("spider");
    }

    public static void OpenMoreApp()
    {
        // Opening the more-apps view fades out the outdoor atmosphere, and CloseMoreApp starts it
        // again with a plain play.
        FabricAudio.Instance.FadeOut("atmo/outdoor");
    }

    public static void CloseMoreApp()
    {
        FabricAudio.Instance.Play("atmo/outdoor");
    }
}
