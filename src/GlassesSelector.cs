/*
 * At Awake, puts each child tool into the matching child slot of the glasses drawer, centred with
 * a fixed rotation, then moves itself under the drawer. Tools beyond the number of slots stay
 * where they are.
 */
using UnityEngine;

public class GlassesSelector : MonoBehaviour
{

    Transform GlaToolsPos;

    void Awake()
    {
        TreatTool[] tools = transform.GetComponentsInChildren<TreatTool>();
        // GameObject.Find returns null when no active object matches the path, and .transform then
        // throws.
        GlaToolsPos = GameObject.Find("D21_Wardrobe_glasses/D21_WardrobeDrawer_anim/D21_Wardrobe_Glasses1_anim").transform;
        for (int i = 0; i < tools.Length && i < GlaToolsPos.childCount; i++)
        {
            tools[i].transform.parent = GlaToolsPos.GetChild(i);
            tools[i].transform.localPosition = Vector3.zero;
            tools[i].transform.localEulerAngles = new Vector3(0, 90, -90);
        }
        transform.parent = GlaToolsPos;
    }
}
