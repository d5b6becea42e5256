/*
 * Static shortcuts that post Fabric play events for the owl bite and flea explode sounds.
 */
using UnityEngine;

public class AnimalAudio {

    public static void OwlBiteSnail()
    {
        FabricAudio.Instance.Play("appleBite/owl");
    }

    public static void FleaTap()
    {
        FabricAudio.Instance.Play("flea/explode");
    }
}
