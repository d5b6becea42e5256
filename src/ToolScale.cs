/*
 * Runs once at start and enlarges the touch collider of a tool whose parent is named "ItemPos"
 * followed by a number. A box collider is either stretched downward or moved down, depending on
 * that slot number. A sphere collider gets a fixed extra radius. Any other collider type or parent
 * name leaves the shape unchanged.
 */
using UnityEngine;

public class ToolScale : MonoBehaviour
{
    private void Start()
    {
        Collider col = GetComponent<Collider>();
        if (col != null)
        {
            // boxcollider
            BoxCollider box = col as BoxCollider;
            if (box != null)
            {
                Vector3 size = box.size, center = box.center;

                if (transform.parent != null && transform.parent.name.Contains("ItemPos"))
                {
                    int number = -1;
                    // Removing "ItemPos" must leave only a number: "ItemPos2" gives 2, while
                    // "ItemPosA" fails to parse and nothing changes.
                    if (int.TryParse(transform.parent.name.Replace("ItemPos", string.Empty), out number))
                    {
                        if (number <= 3)
                        {
                            // Growing the box by 0.05 while moving its center down by 0.025 keeps
                            // the top face where it was and pushes the bottom face 0.05 lower.
                            box.size = size + Vector3.up * 0.05f;
                            box.center = center - Vector3.up * 0.025f;
                        }
                        else
                        {
                            // Slots above 3 keep their size, and the whole box moves 0.05 down.
                            box.center = center - Vector3.up * 0.05f;
                        }
                    }
                }
            }
            else
            {
                // spherecollider
                SphereCollider sphere = col as SphereCollider;
                if (sphere != null)
                {
                    if (transform.parent != null && transform.parent.name.Contains("ItemPos"))
                    {
                        int number = -1;
                        if (int.TryParse(transform.parent.name.Replace("ItemPos", string.Empty), out number))
                        {
                            // Every slot number that parses gets the same extra 0.05 of radius.
                            sphere.radius += 0.05f;
                        }
                    }
                }
            }
        }
    }
}
