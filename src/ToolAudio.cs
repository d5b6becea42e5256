using UnityEngine;

/// <summary>
/// 所有工具音效
/// </summary>
public class ToolAudio {

    #region 拿取工具

    /// <summary> 拿取工具 apple </summary>
    public static void ApplePick()
    {
        FabricAudio.Instance.Play("pick/apple");
    }

    /// <summary> 拿取工具 bandage </summary>
    public static void BandagePick()
    {
        FabricAudio.Instance.Play("pick/bandage");
    }

    /// <summary> 拿取工具 beetle </summary>
    public static void BeetlePick()
    {
        FabricAudio.Instance.Play("pick/beetle");
    }

    /// <summary> 拿取工具 carrot </summary>
    public static void CarrotPick()
    {
        FabricAudio.Instance.Play("pick/carrot");
    }

    /// <summary> 拿取工具 candy </summary>
    public static void CandyPick()
    {
        FabricAudio.Instance.Play("pick/candy");
    }

    /// <summary> 拿取工具 clothes </summary>
    public static void ClothesPick()
    {
        // The event names below differ from the method names, such as chlotes, icepack and glass,
        // so they must match the Fabric events exactly.
        FabricAudio.Instance.Play("pick/chlotes");
    }

    /// <summary> 拿取工具 comb </summary>
    public static void CombPick()
    {
        FabricAudio.Instance.Play("pick/comb");
    }

    /// <summary> 拿取工具 coolpack </summary>
    public static void CoolPackPick()
    {
        FabricAudio.Instance.Play("pick/icepack");
    }

    /// <summary> 拿取工具 cotton </summary>
    public static void CottonPick()
    {
        FabricAudio.Instance.Play("pick/cotton");
    }

    /// <summary> 拿取工具 fleashampoo </summary>
    public static void FleaShampooPick()
    {
        FabricAudio.Instance.Play("pick/shampoo");
    }

    /// <summary> 拿取工具 fly </summary>
    public static void FlyPick()
    {
        FabricAudio.Instance.Play("pick/fly");
    }

    /// <summary> 拿取工具 glasses </summary>
    public static void GlassesPick()
    {
        FabricAudio.Instance.Play("pick/glasses");
    }

    /// <summary> 拿取工具 medicine </summary>
    public static void MedicinePick()
    {
        FabricAudio.Instance.Play("pick/medicine");
    }

    /// <summary> 拿取工具 needle </summary>
    public static void NeedlePick()
    {
        FabricAudio.Instance.Play("pick/needle");
    }

    /// <summary> 拿取工具 nosespray </summary>
    public static void NoseSprayPick()
    {
        FabricAudio.Instance.Play("pick/nosespray");
    }

    /// <summary> 拿取工具 onion </summary>
    public static void OnionPick()
    {
        FabricAudio.Instance.Play("pick/onion");
    }

    /// <summary> 拿取工具 plaster </summary>
    public static void PlasterPick()
    {
        FabricAudio.Instance.Play("pick/pflaster");
    }

    /// <summary> 拿取工具 snail </summary>
    public static void SnailPick()
    {
        FabricAudio.Instance.Play("pick/snail");
    }

    /// <summary> 拿取工具 sunburnbalm </summary>
    public static void SunburnBalmPick()
    {
        // This event name ends with a space, unlike apply/lotion, so the string must match the
        // Fabric event name exactly.
        FabricAudio.Instance.Play("pick/lotion ");
    }

    /// <summary> 拿取工具 thermometer </summary>
    public static void ThermometerPick()
    {
        FabricAudio.Instance.Play("pick/thermometer");
    }

    /// <summary> 拿取工具 tissue </summary>
    public static void TissuePick()
    {
        FabricAudio.Instance.Play("pick/tissue");
    }

    /// <summary> 拿取工具 tweezer </summary>
    public static void TweezerPick()
    {
        FabricAudio.Instance.Play("pick/tweezer");
    }

    /// <summary> 拿取工具 water </summary>
    public static void WaterPick()
    {
        FabricAudio.Instance.Play("pick/glass");
    }

    #endregion

    #region 使用工具

    /// <summary> 使用工具 apply bandage </summary>
    public static void BandageSwipe()
    {
        FabricAudio.Instance.Play("swipe/bandage");
    }

    /// <summary> 使用工具 apply candy </summary>
    public static void CandyApply()
    {
        FabricAudio.Instance.Play("apply/candy");
    }

    /// <summary> 使用工具 apply clothes </summary>
    public static void ClothesHatApply()
    {
        FabricAudio.Instance.Play("drop/hat");
    }

    /// <summary> 使用工具 apply clothes </summary>
    public static void ClothesScarfApply()
    {
        FabricAudio.Instance.Play("drop/scarf");
    }

    /// <summary> 使用工具 apply comb </summary>
    public static void CombSwipe()
    {
        FabricAudio.Instance.Play("swipe/comb");
    }

    /// <summary> 使用工具 apply coolpack </summary>
    public static void CoolPackApply()
    {
        FabricAudio.Instance.Play("drop/icepack");
    }

    /// <summary> 使用工具 apply cotton </summary>
    public static void CottonSwipe()
    {
        FabricAudio.Instance.Play("swipe/cotton");
    }

    /// <summary> 使用工具 apply fleashampoo </summary>
    public static void FleaShampooApply()
    {
        FabricAudio.Instance.Play("apply/shampoo");
    }

    /// <summary> 使用工具 apply fleashampoo </summary>
    public static void FleaShampooStop()
    {
        FabricAudio.Instance.Stop("apply/shampoo");
    }

    /// <summary> 使用工具 apply medicine </summary>
    public static void MedicineApply()
    {
        FabricAudio.Instance.Play("apply/medicine");
    }

    /// <summary> 使用工具 apply medicine </summary>
    public static void MedicineStop()
    {
        FabricAudio.Instance.Stop("apply/medicine");
    }

    /// <summary> 使用工具 apply needle </summary>
    public static void NeedleApply()
    {
        FabricAudio.Instance.Play("apply/needle");
    }

    /// <summary> 使用工具 apply nosespray </summary>
    public static void NoseSprayApply()
    {
        // This event has no apply prefix.
        FabricAudio.Instance.Play("nosesprayPush");
    }

    /// <summary> 使用工具 apply onion </summary>
    public static void OnionApply()
    {
        FabricAudio.Instance.Play("apply/onion");
    }

    /// <summary> 使用工具 apply plaster </summary>
    public static void PlasterApply()
    {
        FabricAudio.Instance.Play("drop/pflaster");
    }

	public static void SunburnBalmApply()
	{
		FabricAudio.Instance.Play("apply/lotion");
	}

    public static void SunburnBalmStop()
    {
        FabricAudio.Instance.Stop("apply/lotion");
    }

    /// <summary> 使用工具 apply thermometer </summary>
    public static void ThermometerGood()
    {
        FabricAudio.Instance.Play("thermo/good");
    }

    /// <summary> 使用工具 apply thermometer </summary>
    public static void ThermometerBad()
    {
        FabricAudio.Instance.Play("thermo/bad");
    }

    /// <summary> 使用工具 apply tissue </summary>
    public static void TissueApply()
    {
        FabricAudio.Instance.Play("apply/tissue");
    }

    /// <summary> 使用工具 apply tweezer </summary>
    public static void TweezerApply()
    {
        FabricAudio.Instance.Play("apply/tweezer");
    }

    #endregion
}
