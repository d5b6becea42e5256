/*
 * On Awake, applies one shadow, light-probe and reflection-probe setup to every Renderer under
 * this object.
 */
using UnityEngine;

public class MeshRendererConfig : MonoBehaviour {
    
    [SerializeField]
    bool receiveShadow = false;
    [SerializeField]
    bool castShadow = true;
    [SerializeField]
    private bool m_UseLightProbes = true;
    [SerializeField]
    private UnityEngine.Rendering.ReflectionProbeUsage m_ReflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.BlendProbes;

    void Awake () 
    {
        // Passing true includes inactive children; renderers added after Awake are not configured.
        Renderer[] renders = transform.GetComponentsInChildren<Renderer>(true);

        for(int i = 0;i < renders.Length; i++)
        {
            renders[i].receiveShadows = receiveShadow;
            // castShadow maps only to On or Off, never to TwoSided or ShadowsOnly.
            renders[i].shadowCastingMode = castShadow ? UnityEngine.Rendering.ShadowCastingMode.On : UnityEngine.Rendering.ShadowCastingMode.Off;
            renders[i].useLightProbes = m_UseLightProbes;
            renders[i].reflectionProbeUsage = m_ReflectionProbeUsage;
        }
    }
}
