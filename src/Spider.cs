/*
 * Sets up the spider's treatment per disease and, during a cold, reacts to the hat, scarf and sock
 * by going happy and idling in its wardrobe pose instead of the shared tool handling.
 */
using UnityEngine;

public class Spider : AnimalBase
{
    public override void OnGetTool(TreatTool tool)
    {
        // Outside a cold, or with any other tool, the base AnimalBase.OnGetTool runs.
        if (disease == DiseaseType.Cold)
        {
            if (tool.type == ToolType.Hat || tool.type == ToolType.Scarf || tool.type == ToolType.Sock)
            {
                state = AnimalState.FollowHappy;
                InitAnimationName(tool);
                // The cross-fade starts only when WardrobeIdle is not already playing, so a
                // repeated call does not begin it again.
                if (!CheckCurrentAnimation("WardrobeIdle"))
                {
                    m_Animator.CrossFade("WardrobeIdle", 0.1f);
                }
                return;
            }
        }

        base.OnGetTool(tool);
    }

    protected override void OnStart()
    {
        string treatStr = string.Empty;
        string extraStr = string.Empty;
        string byebyesStr = string.Empty;

        // Unlisted diseases leave every name list empty and skip the status bar and bubble setup.
        switch(disease)
        {
            case DiseaseType.BrokenBones:
                treatStr = "XRay,Bandage,Medicine";
                extraStr = "Fly,Thermometer,Tissue";
                byebyesStr = "Fly";
                StatusBar.Instance.InitBar(new ToolType[] { ToolType.XRay, ToolType.Bandage, ToolType.Medicine }, new string[] { "XRay", "Bandage", "Medicine" });
                bubbleName = "bubble/spiderBroken";
                break;
            case DiseaseType.Bump:
                treatStr = "CoolPack,Bandage";
                extraStr = "Tissue,Thermometer,Glasses";
                byebyesStr = "Glasses";
                StatusBar.Instance.InitBar(new ToolType[] { ToolType.CoolPack, ToolType.Bandage }, new string[] { "CoolPack", "Bandage" });
                bubbleName = "bubble/spiderBump";
                break;
            case DiseaseType.Cold:
                treatStr = "Medicine,NoseSpray";
                extraStr = "Hat,Scarf,Sock,Thermometer,Tissue,Water";
                // Hat, Scarf and Sock are goodbye tools only for a cold, matching the case
                // OnGetTool handles.
                byebyesStr = "Hat,Scarf,Sock,Water";
                StatusBar.Instance.InitBar(new ToolType[] { ToolType.Medicine, ToolType.NoseSpray }, new string[] { "Medicine", "NoseSpray" });
                bubbleName = "bubble/spiderCold";
                break;
        }

        ToolCommand.CreateAnimalToolSet(treatStr, this, out treatTools);
        ToolCommand.CreateAnimalToolSet(extraStr, this, out extraTools);
        ToolCommand.CreateAnimalToolSet(byebyesStr, this, out byebyeTools);
    }
}
