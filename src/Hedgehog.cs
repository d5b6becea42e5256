/*
 * Prepares the hedgehog for fleas, a sting or a wound: it sets the treatment, extra and goodbye
 * tool names, the matching status bar steps and bubble, then creates the three tool sets.
 */
using UnityEngine;

public class Hedgehog : AnimalBase
{
	// Use this for initialization
    protected override void OnStart()
    {
        string treatStr = string.Empty;
        string extraStr = string.Empty;
        string byebyesStr = string.Empty;

        // Every handled disease offers Beetle as an extra tool and as the only goodbye tool;
        // unlisted diseases skip all setup except building tool sets from empty lists.
        switch(disease)
        {
            case DiseaseType.Flea:
                treatStr = "Comb,FleaShampoo";
                extraStr = "Beetle,Thermometer,Tissue";
                byebyesStr = "Beetle";
                // The status bar arrays pair by index and follow the order in treatStr.
                StatusBar.Instance.InitBar(new ToolType[] { ToolType.Comb, ToolType.FleaShampoo }, new string[] { "Comb", "FleaShampoo" });
                bubbleName = "bubble/hedgehogFlea";
                break;
            case DiseaseType.Sting:
                treatStr = "Tweezers,Onion";
                extraStr = "Beetle,Thermometer,Tissue";
                byebyesStr = "Beetle";
                StatusBar.Instance.InitBar(new ToolType[] { ToolType.Tweezers, ToolType.Onion }, new string[] { "Tweezers", "Onion" });
                bubbleName = "bubble/hedgehogSting";
                break;
            case DiseaseType.Wound:
                treatStr = "Cotton,Plaster";
                extraStr = "Beetle,Thermometer,Tissue";
                byebyesStr = "Beetle";
                StatusBar.Instance.InitBar(new ToolType[] { ToolType.Cotton, ToolType.Plaster }, new string[] { "Cotton", "Plaster" });
                bubbleName = "bubble/hedgehogWound";
                break;
        }

        ToolCommand.CreateAnimalToolSet(treatStr, this, out treatTools);
        ToolCommand.CreateAnimalToolSet(extraStr, this, out extraTools);
        ToolCommand.CreateAnimalToolSet(byebyesStr, this, out byebyeTools);
    }
}
