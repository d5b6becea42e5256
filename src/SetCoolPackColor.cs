/*
 * While enabled, listens for AnimalBase.EventOnTreatToolComplete. When the completed tool is the
 * cool pack, it lowers all three channels of _MaskMultiply by 0.3 on the head material and on
 * every body material.
 */
using UnityEngine;

public class SetCoolPackColor : MonoBehaviour
{
    /// <summary>
    /// A fixed step for each completion, independent of the count-based step in SetSunburnColor.
    /// </summary>
    const float reducesValue = 0.3f;

    void OnCoolPackComplete(TreatTool tool)
    {
        // Completions of other tools are ignored.
        if(tool.type == ToolType.CoolPack)
        {

            SetHeadColor();
            SetBodyColor();
            

        }
    }

    void SetHeadColor()
    {
        Material material = GameObject.Find("Head_obj").GetComponent<SkinnedMeshRenderer>().material;
        Color materialColor = material.GetColor("_MaskMultiply");

        materialColor.r -= reducesValue;
        materialColor.b -= reducesValue;
        materialColor.g -= reducesValue;

        material.SetColor("_MaskMultiply", materialColor);
    }

    void SetBodyColor()
    {
        // .materials returns this renderer's instance materials, so each slot in the loop is
        // changed on the body itself.
        Material[] materials = GameObject.Find("Body_OBJ").GetComponent<SkinnedMeshRenderer>().materials;
        
        for(int i = 0 ; i < materials.Length ; ++i )
        {
            Color materialColor = materials[i].GetColor("_MaskMultiply");

            materialColor.g -= reducesValue;
            materialColor.r -= reducesValue;
            materialColor.b -= reducesValue;

            materials[i].SetColor("_MaskMultiply", materialColor);
        }
    }

    /// <summary>
    /// Subscribing on enable and unsubscribing on disable means only an active object reacts, and a
    /// destroyed one leaves no handler behind.
    /// </summary>
    void OnEnable()
    {
        AnimalBase.EventOnTreatToolComplete += OnCoolPackComplete;
    }
    void OnDisable()
    {
        AnimalBase.EventOnTreatToolComplete -= OnCoolPackComplete;
    }
}
