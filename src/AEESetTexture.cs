/*
 * Sets the material's main texture when the animal is configured with this effect's order; every
 * renderer sharing that material shows it.
 */
using UnityEngine;

public class AEESetTexture : AnimalExtraEffect
{
    [SerializeField]
    private Material m_Material;
    [SerializeField]
    private Texture m_Texture;

    protected override void EventConfigAnimal(int order)
    {
        if (order != m_Order)
        {
            return;
        }

        m_Material.mainTexture = m_Texture;
    }
}
