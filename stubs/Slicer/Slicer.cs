// Stand-in for the mesh-slicing plug-in's Slicer and Sliceable components. Nothing is cut (no
// meshes here); the Slicer keeps the model it cuts, and Sliceable marks a model that can be cut.
using UnityEngine;

public class Slicer : MonoBehaviour
{
    public Transform cutModel;
}

public class Sliceable : MonoBehaviour
{
}
