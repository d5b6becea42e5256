/*
 * Option enums and a progress callback for Mesh Baker's combining and texture-packing settings;
 * these types hold no logic.
 */
namespace DigitalOpus.MB.Core
{
    public enum MB2_LightmapOptions
    {
        preserve_current_lightmapping,
        ignore_UV2,
        copy_UV2_unchanged,
        generate_new_UV2_layout,
    }

    public enum MB2_LogLevel
    {
        /// <summary>
        /// Values rise in the order listed, from none at 0 to trace at 5.
        /// </summary>
        none,
        error,
        warn,
        info,
        debug,
        trace,
    }

    public enum MB2_OutputOptions
    {
        bakeIntoSceneObject,
        bakeMeshAssetsInPlace,
        bakeIntoPrefab,
    }

    public enum MB2_PackingAlgorithmEnum
    {
        UnitysPackTextures,
        MeshBakerTexturePacker,
    }

    public enum MB2_ValidationLevel
    {
        none,
        quick,
        robust,
    }

    public enum MB_ObjsToCombineTypes
    {
        prefabOnly,
        sceneObjOnly,
        dontCare,
    }

    /// <summary>
    /// Members with the same name have different values here and in MB2_OutputOptions:
    /// bakeIntoPrefab is 0 here and 2 there, so convert between the two by name, not by number.
    /// </summary>
    public enum MB_OutputOptions
    {
        bakeIntoPrefab,
        bakeMeshsInPlace,
        bakeTextureAtlasesOnly,
        bakeIntoSceneObject,
    }

    public enum MB_RenderType
    {
        meshRenderer,
        skinnedMeshRenderer,
    }

    public delegate void ProgressUpdateDelegate(string msg, float progress);
}
