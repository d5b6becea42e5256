/*
 * Sets up the mole's treatment per disease and gives the glasses tool a special reaction: for a
 * bump or sunburn the mole goes happy and idles with glasses on instead of taking the shared tool
 * handling.
 */
using UnityEngine;

public class Mole : AnimalBase
{
    public override void OnGetTool(TreatTool tool)
    {
        if (tool.type == ToolType.Glasses)
        { 
            // Glasses during a wound, and every other tool, fall through to AnimalBase.OnGetTool.
            if (disease == DiseaseType.Bump || disease == DiseaseType.Sunburn)
            {
                state = AnimalState.FollowHappy;
                InitAnimationName(tool);
                // Cross-fading only when GlassesIdle is not already playing means a repeated call
                // does not start the fade again.
                if (!CheckCurrentAnimation("GlassesIdle"))
                {
                    m_Animator.CrossFade("GlassesIdle", 0.1f);
                }
                // Returning here skips the base handling entirely for this case.
                return;
            }
        }

        base.OnGetTool(tool);
    }

	// Use this for initialization
    protected override void OnStart()
    {
        string treatStr = string.Empty;
        string extraStr = string.Empty;
        string byebyesStr = string.Empty;

        // Unlisted diseases leave all name lists empty and skip the status bar and bubble setup.
        switch (disease)
        {
            case DiseaseType.Bump:
                treatStr = "CoolPack,Bandage";
                extraStr = "Tissue,Thermometer,Candy,Glasses";
                // Glasses is a goodbye tool for bump and sunburn, the same diseases where
                // OnGetTool handles it.
                byebyesStr = "Glasses,Candy";
                StatusBar.Instance.InitBar(new ToolType[] { ToolType.CoolPack, ToolType.Bandage }, new string[] { "CoolPack", "Bandage" });
                bubbleName = "bubble/moleBump";
                break;
            case DiseaseType.Sunburn:
                treatStr = "CoolPack,SunburnBalm";
                extraStr = "Water,Tissue,Thermometer,Glasses";
                byebyesStr = "Water,Glasses";
                StatusBar.Instance.InitBar(new ToolType[] { ToolType.CoolPack, ToolType.SunburnBalm }, new string[] { "CoolPack", "SunburnBalm" });
                bubbleName = "bubble/moleSunburn";
                break;
            case DiseaseType.Wound:
                treatStr = "Cotton,Plaster";
                extraStr = "Candy,Tissue,Thermometer";
                byebyesStr = "Candy";
                StatusBar.Instance.InitBar(new ToolType[] { ToolType.Cotton, ToolType.Plaster }, new string[] { "Cotton", "Plaster" });
                bubbleName = "bubble/moleWound";
                break;
        }

        ToolCommand.CreateAnimalToolSet(treatStr, this, out treatTools);
        ToolCommand.CreateAnimalToolSet(extraStr, this, out extraTools);
        ToolCommand.CreateAnimalToolSet(byebyesStr, this, out byebyeTools);
    }
}
