/*
 * Chooses the owl's treatment for broken bones, fleas or a hole in the wing, setting treatment,
 * extra and goodbye tool names, status bar steps and bubble, then builds the tool sets.
 */
using UnityEngine;

public class Owl : AnimalBase
{
	// Use this for initialization
    protected override void OnStart()
    {
        string treatStr = string.Empty;
        string extraStr = string.Empty;
        string byebyesStr = string.Empty;

        // Every handled disease uses Snail as its goodbye tool; any other disease keeps empty name
        // lists and skips the status bar and bubble.
        switch(disease)
        {
            case DiseaseType.BrokenBones:
                // Broken bones is a three-step treatment, so the status bar gets three tools in
                // treatStr's order.
                treatStr = "XRay,Bandage,Medicine";
                extraStr = "Snail,Thermometer,Tissue";
                byebyesStr = "Snail";
                StatusBar.Instance.InitBar(new ToolType[] { ToolType.XRay, ToolType.Bandage, ToolType.Medicine }, new string[] { "XRay", "Bandage", "Medicine" });
                bubbleName = "bubble/owlBroken";
                break;
            case DiseaseType.Flea:
                treatStr = "Comb,FleaShampoo";
                extraStr = "Snail,Thermometer,Tissue";
                byebyesStr = "Snail";
                StatusBar.Instance.InitBar(new ToolType[] { ToolType.Comb, ToolType.FleaShampoo }, new string[] { "Comb", "FleaShampoo" });
                bubbleName = "bubble/owlFlea";
                break;
            case DiseaseType.WholeInWing:
                treatStr = "Cotton,Needle";
                extraStr = "Snail,Thermometer,Tissue";
                byebyesStr = "Snail";
                StatusBar.Instance.InitBar(new ToolType[] { ToolType.Cotton, ToolType.Needle }, new string[] { "Cotton", "Needle" });
                bubbleName = "bubble/owlWing";
                break;
        }

        ToolCommand.CreateAnimalToolSet(treatStr, this, out treatTools);
        ToolCommand.CreateAnimalToolSet(extraStr, this, out extraTools);
        ToolCommand.CreateAnimalToolSet(byebyesStr, this, out byebyeTools);
    }
}
