/*
 * When the animal is configured with this effect's order, this puts m_AddMaterial at slot
 * m_MaterialIndex of the renderer's material array, growing the array if needed.
 */
using UnityEngine;

public class AEESetMaterialArray : AnimalExtraEffect
{
    [SerializeField]
    private Material m_AddMaterial;
    [SerializeField]
    private Renderer m_Renderer;
    [SerializeField]
    private int m_MaterialIndex = 1;

    protected override void EventConfigAnimal(int order)
    {
        if (order != m_Order)
        {
            return;
        }

        // The array is rebuilt and assigned back as a whole, because changing the returned array
        // alone is not applied to the renderer.
        Material[] materialArray = m_Renderer.materials;
        // Example: two materials and index 3 give four slots, with slot 2 left null. With index 1
        // and two materials, slot 1 is replaced instead.
        int total = Mathf.Max(materialArray.Length, m_MaterialIndex + 1);
        Material[] newMaterialArray = new Material[total];

        for (int i = 0, imax = materialArray.Length; i < imax; i++)
        {
            newMaterialArray[i] = materialArray[i];
        }

        newMaterialArray[m_MaterialIndex] = m_AddMaterial;

        m_Renderer.materials = newMaterialArray;
    }
}
