/*
 * Scene picker. A touch that starts and ends on objects maps the released object's name to an
 * animal prefab name. The name is stored in a static field so it outlives the scene load, and then
 * the DoctorOffice scene is loaded. The touch handlers are subscribed to EasyTouch only while the
 * component is enabled.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;
using UnityEngine.SceneManagement;

public class SelectScene : MonoBehaviour
{
    //JustTest 為此物件專屬之參數
    public static bool JustTest = true;

    /// <summary>
    /// Holds the chosen prefab name; empty means nothing has been chosen yet.
    /// </summary>
    public static string AnimalPrefabName;
    bool bhit;
    void On_TouchStart(Gesture gesture)
    {
        // Records whether the touch began on any object; the object under the touch up need not be
        // the same one.
        bhit = gesture.pickedObject != null;
    }
    void On_TouchUp(Gesture gesture)
    {
        if (bhit && gesture.pickedObject != null)
        {
            // Names must match exactly, case included. Most results drop the "F01_DummyPage_"
            // prefix, but "F01_DummyPage_SpiderCold" gives "Spider_Cold" and
            // "F01_DummyPage_Owl_WholeInWing" gives "Owl_HoleWing". An unknown name leaves
            // AnimalPrefabName as it was.
            switch (gesture.pickedObject.name)
            {

                case "F01_DummyPage_Bumper_StomachAche":// bunny stomachache
                    AnimalPrefabName = "Bunny_StomachAche";
                    break;
                case "F01_DummyPage_Bumper_Sunburn":
                    AnimalPrefabName = "Bunny_Sunburn";
                    break;
                case "F01_DummyPage_Bumper_Wound":
                    AnimalPrefabName = "Bunny_Wound";
                    break;

                case "F01_DummyPage_Charlotte_Bump":// Charlotte_Bump
                    AnimalPrefabName = "Charlotte_Bump";
                    break;
                case "F01_DummyPage_Charlotte_Cold":
                    AnimalPrefabName = "Charlotte_Cold";
                    break;
                case "F01_DummyPage_Charlotte_WholeinWing":
                    AnimalPrefabName = "Charlotte_WholeinWing";
                    break;

                case "F01_DummyPage_Fox_Cold":// fox
                    AnimalPrefabName = "Fox_Cold";
                    break;
                case "F01_DummyPage_Fox_Flea":
                    AnimalPrefabName = "Fox_Flea";
                    break;
                case "F01_DummyPage_Fox_StomachAche":
                    AnimalPrefabName = "Fox_StomachAche";
                    break;
                case "F01_DummyPage_Fox_Sting":
                    AnimalPrefabName = "Fox_Sting";
                    break;

                case "F01_DummyPage_Hedgehog_Sting":// Hedgehog
                    AnimalPrefabName = "Hedgehog_Sting";
                    break;
                case "F01_DummyPage_Hedgehog_Flea":
                    AnimalPrefabName = "Hedgehog_Flea";
                    break;
                case "F01_DummyPage_Hedgehog_Wound":
                    AnimalPrefabName = "Hedgehog_Wound";
                    break;

                case "F01_DummyPage_Mole_Bump":// Mole
                    AnimalPrefabName = "Mole_Bump";
                    break;
                case "F01_DummyPage_Mole_Sunburn":
                    AnimalPrefabName = "Mole_Sunburn";
                    break;
                case "F01_DummyPage_Mole_Wound":
                    AnimalPrefabName = "Mole_Wound";
                    break;

                case "F01_DummyPage_Owl_BrokenBones":// Owl
                    AnimalPrefabName = "Owl_BrokenBones";
                    break;
                case "F01_DummyPage_Owl_Flea":
                    AnimalPrefabName = "Owl_Flea";
                    break;
                case "F01_DummyPage_Owl_WholeInWing":
                    AnimalPrefabName = "Owl_HoleWing";
                    break;

                case "F01_DummyPage_SpiderCold":// Spider
                    AnimalPrefabName = "Spider_Cold";
                    break;
                case "F01_DummyPage_Spider_BrokenBones":
                    AnimalPrefabName = "Spider_BrokenBones";
                    break;
                case "F01_DummyPage_Spider_Bump":
                    AnimalPrefabName = "Spider_Bump";
                    break;
            }
        }

        // Runs on every touch up, hit or not, so any non-empty value in the static field starts
        // the load.
        if (!string.IsNullOrEmpty(AnimalPrefabName))
        {
            // Set before the load because static values persist into the next scene.
            JustTest = true;
            SceneManager.LoadScene("DoctorOffice");
        }
    }

    void OnEnable()
    {
        EasyTouch.On_TouchStart += On_TouchStart;
        EasyTouch.On_TouchUp += On_TouchUp;
    }

    void OnDisable()
    {
        EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_TouchUp -= On_TouchUp;
    }

    // Use this for initialization
    void Start()
    {
        // Clears a choice left from an earlier visit; static fields keep their values across scene
        // loads, and a stale name would make the first touch up reload at once.
        AnimalPrefabName = string.Empty;
    }
}
