/*
 * Cleans skin by stepping through a texture sequence on one material slot. Each counted swipe
 * advances m_TextureIndex, assigns the next texture and adds an equal progress share. Showing the
 * last texture ends input and completes the tool.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class Cotton : SwipeTool
{

    [SerializeField]
    private Renderer m_SkinRenderer;

    [SerializeField]
    private int m_MaterialIndex;

    [SerializeField]
    private string m_ShaderTextureName = "_MainTex";

    [SerializeField]
    private Texture[] m_SkinTexture;

    private int m_TextureIndex = 0;
    private float m_ProgressAdd = 0;
    private Material m_SkinMaterial = null;  
  
    protected override void OnTool(Gesture gesture)
    {
        // Input stops once the last texture is shown.
        if (m_TextureIndex == m_SkinTexture.Length - 1)
        {
            return;
        }

        if (IsOnceSwipe(gesture))
        {
            progressValue += m_ProgressAdd;
            StatusBar.Instance.SetProgress(type, progressValue);

            m_TextureIndex++;
            m_SkinMaterial.SetTexture(m_ShaderTextureName, m_SkinTexture[m_TextureIndex]);

            // SFX
            ToolAudio.CottonSwipe();
            HintListener.Instance.ListenInput(this);

            if (!isActioning)
            {
                animal.OnTreatTool(this);
            }
            ToolActionStart();
        }

        // Because of the early return above, this fires once, on the swipe that shows the last
        // texture.
        if (m_TextureIndex == m_SkinTexture.Length - 1)
        {
            OnToolComplete();
        }
    }

    protected override void OnAwake()
    {
        type = ToolType.Cotton;
        toolName = "Cotton";
    }

    protected override void OnStart()
    {
        m_TextureIndex = 0;

        // sharedMaterials gives the material asset itself, so the texture change reaches every
        // renderer that uses it.
        m_SkinMaterial = m_SkinRenderer.sharedMaterials[m_MaterialIndex];

        m_SkinMaterial.SetTexture(m_ShaderTextureName, m_SkinTexture[0]);

        // Example: four textures give three steps of 1/3 each; the first texture is the starting
        // state and earns no progress, so at least two textures are needed.
        m_ProgressAdd = 1f / (m_SkinTexture.Length - 1);
    }
}
