/*
 * Plays the pick-up sound for a treatment tool the moment it is touched. Enabling the component
 * subscribes PickUpAudio to TreatTool.EventOnTouchStart and disabling it unsubscribes, so sounds
 * play only while the component is enabled. The handler maps the tool's type to the matching
 * ToolAudio pick method.
 */
using UnityEngine;

public class ToolAudioManager : MonoBehaviour {
    #region 抓取工具

    void PickUpAudio(TreatTool tool)
    {
        // A tool whose type is NUM_TOOL takes its type from the UselessTool component on the same
        // object. For example, such a tool with UselessType Carrot plays the carrot pick sound.
        // Any other tool uses its own type.
        ToolType toolType = tool.type == ToolType.NUM_TOOL ? tool.GetComponent<UselessTool>().UselessType : tool.type;

        // Types that have no case here, NUM_TOOL among them, play nothing.
        switch(toolType)
        {
            case ToolType.Apple:
                ToolAudio.ApplePick();
                break;

            case ToolType.Bandage:
                ToolAudio.BandagePick();
                break;

            case ToolType.Beetle:
                ToolAudio.BeetlePick();
                break;

            case ToolType.Candy:
                ToolAudio.CandyPick();
                break;

            case ToolType.Carrot:
                ToolAudio.CarrotPick();
                break;

            case ToolType.Comb:
                ToolAudio.CombPick();
                break;

            case ToolType.CoolPack:
                ToolAudio.CoolPackPick();
                break;

            case ToolType.Cotton:
                ToolAudio.CottonPick();
                break;

            case ToolType.FleaShampoo:
                ToolAudio.FleaShampooPick();
                break;

            case ToolType.Fly:
                ToolAudio.FlyPick();
                break;

            case ToolType.Glasses:
                ToolAudio.GlassesPick();
                break;

            // Hat, Scarf and Sock all share the one clothes pick sound.
            case ToolType.Hat:
                ToolAudio.ClothesPick();
                break;

            case ToolType.Medicine:
                ToolAudio.MedicinePick();
                break;

            case ToolType.Needle:
                ToolAudio.NeedlePick();
                break;

            case ToolType.NoseSpray:
                ToolAudio.NoseSprayPick();
                break;

            case ToolType.Onion:
                ToolAudio.OnionPick();
                break;

            case ToolType.Plaster:
                ToolAudio.PlasterPick();
                break;

            case ToolType.Scarf:
                ToolAudio.ClothesPick();
                break;

            case ToolType.Snail:
                ToolAudio.SnailPick();
                break;

            case ToolType.Sock:
                ToolAudio.ClothesPick();
                break;

            case ToolType.SunburnBalm:
                ToolAudio.SunburnBalmPick();
                break;

            case ToolType.Thermometer:
                ToolAudio.ThermometerPick();
                break;

            case ToolType.Tissue:
                ToolAudio.TissuePick();
                break;

            case ToolType.Tweezers:
                ToolAudio.TweezerPick();
                break;

            case ToolType.Water:
                ToolAudio.WaterPick();
                break;
        }
    }

    #endregion

    void OnEnable()
    {
        TreatTool.EventOnTouchStart += PickUpAudio;
    }

    void OnDisable()
    {
        // Unsubscribing keeps a disabled or destroyed component from still receiving the static
        // event.
        TreatTool.EventOnTouchStart -= PickUpAudio;
    }
}
