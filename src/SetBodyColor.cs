/*
 * Each DecreaseColor call lowers the red channel of the body material's _MaskMultiply by
 * reducesValue, and destroys this object after count calls.
 */
using UnityEngine;

public class SetBodyColor : SetSunburnColor
{
    private Material material;

    public override void DecreaseColor()
    {
        --count;
        Color materialColor = material.GetColor("_MaskMultiply");

        materialColor.r -= reducesValue;
        material.SetColor("_MaskMultiply", materialColor);

        // Example: count 3 gives steps of about 0.233, and the third call removes 0.7 in total and
        // destroys the object.
        if (count < 1)
        {
            DestroyImmediate(gameObject);
        }
    }

    protected override void OnStart()
    {
        // .material gives this renderer its own material instance.
        material = GameObject.Find("Body_OBJ").GetComponent<SkinnedMeshRenderer>().material;
    }
}
