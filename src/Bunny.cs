/*
 * Sets up the bunny's treatment for its current disease: it picks the treatment, extra and goodbye
 * tool names, fills the status bar with the treatment steps and chooses the speech bubble, then
 * builds the three tool sets from those names.
 */
using UnityEngine;

public class Bunny : AnimalBase
{
	// Use this for initialization
    protected override void OnStart()
    {
        string treatStr = string.Empty;
        string extraStr = string.Empty;
        string byebyesStr = string.Empty;

        // A disease without a case leaves all three name lists empty, skips StatusBar.InitBar and
        // keeps the inherited bubbleName.
        switch(disease)
        {
            case DiseaseType.StomacheAche:
                treatStr = "XRay,Carrot,Water";
                extraStr = "Thermometer,Tissue";
                // Stomach ache has no goodbye tools, so an empty list is passed on.
                byebyesStr = string.Empty;
                // The two arrays pair up by index and list the same tools, in the same order, as
                // treatStr.
                StatusBar.Instance.InitBar(new ToolType[] { ToolType.XRay, ToolType.Carrot, ToolType.Water }, new string[] { "XRay", "Carrot", "Water" });
                bubbleName = "bubble/rabbitStomach";
                break;
            case DiseaseType.Sunburn:
                treatStr = "CoolPack,SunburnBalm";
                extraStr = "Glasses,Thermometer,Tissue,Water";
                byebyesStr = "Glasses,Water";
                StatusBar.Instance.InitBar(new ToolType[] { ToolType.CoolPack, ToolType.SunburnBalm }, new string[] { "CoolPack", "SunburnBalm" });
                bubbleName = "bubble/rabbitSun";
                break;
            case DiseaseType.Wound:
                treatStr = "Cotton,Plaster";
                extraStr = "Carrot,Thermometer,Tissue";
                byebyesStr = "Carrot";
                StatusBar.Instance.InitBar(new ToolType[] { ToolType.Cotton, ToolType.Plaster }, new string[] { "Cotton", "Plaster" });
                bubbleName = "bubble/rabbitWound";
                break;
        }

        ToolCommand.CreateAnimalToolSet(treatStr, this, out treatTools);
        ToolCommand.CreateAnimalToolSet(extraStr, this, out extraTools);
        ToolCommand.CreateAnimalToolSet(byebyesStr, this, out byebyeTools);
    }
}
