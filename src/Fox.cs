/*
 * Sets up the fox for one of four diseases (cold, fleas, stomach ache or a sting) by choosing its
 * treatment, extra and goodbye tool names, the status bar steps and the bubble, then building each
 * tool set from its name list through ToolCommand.
 */
using UnityEngine;

public class Fox : AnimalBase
{
	// Use this for initialization
    protected override void OnStart()
    {
        string treatStr = string.Empty;
        string extraStr = string.Empty;
        string byebyesStr = string.Empty;

        // Any other disease falls through with empty name lists, no status bar setup and
        // bubbleName as before.
        switch(disease)
        {
            case DiseaseType.Cold:
                treatStr = "Medicine,NoseSpray";
                extraStr = "Hat,Scarf,Thermometer,Tissue,Water";
                byebyesStr = "Hat,Scarf,Water";
                StatusBar.Instance.InitBar(new ToolType[] { ToolType.Medicine, ToolType.NoseSpray }, new string[] { "Medicine", "NoseSpray" });
                bubbleName = "bubble/foxCold";
                break;
            case DiseaseType.Flea:
                treatStr = "Comb,FleaShampoo";
                extraStr = "Apple,Thermometer,Tissue";
                byebyesStr = "Apple";
                StatusBar.Instance.InitBar(new ToolType[] { ToolType.Comb, ToolType.FleaShampoo }, new string[] { "Comb", "FleaShampoo" });
                bubbleName = "bubble/foxFlea";
                break;
            case DiseaseType.StomacheAche:
                // Apple is both a treatment step here and one of the extra tools; stomach ache
                // gets no goodbye tools.
                treatStr = "XRay,Apple,Water";
                extraStr = "Apple,Thermometer,Tissue";
                byebyesStr = string.Empty;
                StatusBar.Instance.InitBar(new ToolType[] { ToolType.XRay, ToolType.Apple, ToolType.Water }, new string[] { "XRay", "Apple", "Water" });
                bubbleName = "bubble/foxStomach";
                break;
            case DiseaseType.Sting:
                treatStr = "Tweezers,Onion";
                extraStr = "Snail,Thermometer,Tissue";
                byebyesStr = "Snail";
                StatusBar.Instance.InitBar(new ToolType[] { ToolType.Tweezers, ToolType.Onion }, new string[] { "Tweezers", "Onion" });
                bubbleName = "bubble/foxSting";
                break;
        }

        // The out arguments fill the inherited treatTools, extraTools and byebyeTools fields; the
        // empty byebyesStr for stomach ache is passed on unchanged.
        ToolCommand.CreateAnimalToolSet(treatStr, this, out treatTools);
        ToolCommand.CreateAnimalToolSet(extraStr, this, out extraTools);
        ToolCommand.CreateAnimalToolSet(byebyesStr, this, out byebyeTools);
    }
}
