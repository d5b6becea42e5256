/*
 * Each DecreaseColor call lowers the blue channel of _MaskMultiply on the body's first material
 * instance, and destroys this object after count calls.
 */
using UnityEngine;

public class SetRHandColor : SetSunburnColor
{
    private Material material;

    public override void DecreaseColor()
    {
        --count;
        Color materialColor = material.GetColor("_MaskMultiply");

        materialColor.b -= reducesValue;
        material.SetColor("_MaskMultiply", materialColor);

        // With count 3, blue drops about 0.233 per call, and the third call destroys the object.
        if (count < 1)
        {
            DestroyImmediate(gameObject);
        }
    }

    protected override void OnStart()
    {
        material = GameObject.Find("Body_OBJ").GetComponent<SkinnedMeshRenderer>().material;
    }
}
