/*
 * Configures the treatment for this animal's disease: a bump, a cold or a hole in the wing each
 * get their own treatment, extra and goodbye tool names, status bar steps and bubble, and the
 * three tool sets are then built from the names.
 */
using UnityEngine;

public class Charlotte : AnimalBase
{
	// Use this for initialization
    protected override void OnStart()
    {
        string treatStr = string.Empty;
        string extraStr = string.Empty;
        string byebyesStr = string.Empty;

        // Other diseases leave the lists empty and the status bar and bubbleName untouched.
        switch(disease)
        {
            case DiseaseType.Bump:
                treatStr = "Bandage,CoolPack";
                extraStr = "Apple,Glasses,Thermometer,Tissue";
                byebyesStr = "Apple,Glasses";
                StatusBar.Instance.InitBar(new ToolType[] { ToolType.Bandage, ToolType.CoolPack }, new string[] { "Bandage", "CoolPack" });
                bubbleName = "bubble/batBump ";
                break;
            case DiseaseType.Cold:
                treatStr = "Medicine,NoseSpray";
                extraStr = "Apple,Hat,Scarf,Thermometer,Tissue";
                byebyesStr = "Apple,Hat,Scarf";
                // The status bar labels the medicine step MedicineBat, while the tool itself is
                // still ToolType.Medicine and named Medicine in treatStr.
                StatusBar.Instance.InitBar(new ToolType[] { ToolType.Medicine, ToolType.NoseSpray }, new string[] { "MedicineBat", "NoseSpray" });
                bubbleName = "bubble/batRain ";
                break;
            case DiseaseType.WholeInWing:
                treatStr = "Cotton,Needle";
                extraStr = "Apple,Thermometer,Tissue";
                byebyesStr = "Apple";
                StatusBar.Instance.InitBar(new ToolType[] { ToolType.Cotton, ToolType.Needle }, new string[] { "Cotton", "Needle" });
                bubbleName = "bubble/batWing ";
                break;
        }       

        ToolCommand.CreateAnimalToolSet(treatStr, this, out treatTools);
        ToolCommand.CreateAnimalToolSet(extraStr, this, out extraTools);
        ToolCommand.CreateAnimalToolSet(byebyesStr, this, out byebyeTools);
    }
}
