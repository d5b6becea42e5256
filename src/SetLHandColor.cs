/*
 * Each DecreaseColor call lowers only the green channel of _MaskMultiply on every body material,
 * and destroys this object after count calls.
 */
using UnityEngine;

public class SetLHandColor : SetSunburnColor
{
    private Material[] materials;

    public override void DecreaseColor()
    {
        --count;

        for (int i = 0; i < materials.Length; ++i)
        {
            Color materialColor = materials[i].GetColor("_MaskMultiply");

            materialColor.g -= reducesValue;

            materials[i].SetColor("_MaskMultiply", materialColor);
        }

        // count is decremented before this test, so with count 3 the third call destroys the
        // object.
        if (count < 1)
        {
            DestroyImmediate(gameObject);
        }
    }

    protected override void OnStart()
    {
        materials = GameObject.Find("Body_OBJ").GetComponent<SkinnedMeshRenderer>().materials;
    }
}
