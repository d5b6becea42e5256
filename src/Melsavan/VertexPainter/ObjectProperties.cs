/*
 * Holds per-object painting state in public fields, which Unity serializes; having no methods, it
 * leaves all reads and writes to other code.
 */
using UnityEngine;


namespace Melsavan.VertexPainter
{
    public class ObjectProperties : MonoBehaviour
    {
        public Material originalMaterial;
        public bool foldout;
        public bool showingVertex;
        /// <summary>
        /// The only flag that starts true; the rest default to false.
        /// </summary>
        public bool showingWireframe = true;
        public bool instance;
        public bool meshCreated;
        public bool prefabCreated;
        public string meshName;
        public int instanceID;
    
    }
}
