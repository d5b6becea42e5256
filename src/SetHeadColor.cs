/*
 * Each DecreaseColor call lowers the red, green and blue channels of the head material's
 * _MaskMultiply by reducesValue, and destroys this object after count calls.
 */
using UnityEngine;

public class SetHeadColor : SetSunburnColor
{
    private Material material;

    public override void DecreaseColor()
    {
        --count;
        Color materialColor = material.GetColor("_MaskMultiply");

        materialColor.r -= reducesValue;
        materialColor.g -= reducesValue;
        materialColor.b -= reducesValue;

        material.SetColor("_MaskMultiply", materialColor);

        // Example: with count 3, each call lowers every channel by about 0.233, and the third call
        // destroys the object.
        if (count < 1)
        {
            DestroyImmediate(gameObject);
        }
    }

    protected override void OnStart()
    {
        material = GameObject.Find("Head_obj").GetComponent<SkinnedMeshRenderer>().material;
    }
}
