using UnityEngine;

/// <summary>
/// 診所音效總表
/// </summary>
public class DoctorOfficeAudio {
    /// <summary> 使用工具 </summary>
    public static void ToolSelectorDown()
    {
        FabricAudio.Instance.Play("toolselector/down");
    }

    /// <summary> 治療小成功 </summary>
    public static void TreatSuccessSmall()
    {
        FabricAudio.Instance.Play("success/small");
    }

    /// <summary> 治療大成功 </summary>
    public static void TreatSuccessBig()
    {
        FabricAudio.Instance.Play("success/big");
    }

    /// <summary> X光關閉 </summary>
    public static void StopXRayDown()
    {
        // Stops the same event that OfficeAudioManager.XRayDown plays.
        FabricAudio.Instance.Stop("xray/down");
    }
}
