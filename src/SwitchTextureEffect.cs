/*
 * An Effect whose Action sets a new main texture on the target's material. Start fetches that
 * material through Renderer.material, which gives this renderer its own instance.
 */
using UnityEngine;

public class SwitchTextureEffect : Effect
{
    [SerializeField]
    GameObject switchObject;
    [SerializeField]
    Texture switchTexture;

    Material m_Material;

    public override void Action()
    {
        m_Material.mainTexture = switchTexture;
    }

    void Start()
    {
        m_Material = switchObject.GetComponent<Renderer>().material;
    }
}
