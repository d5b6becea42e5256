/*
 * On Awake, clears static data and then spawns the animal prefab loaded from Resources under
 * SelectScene.AnimalPrefabName.
 */
using UnityEngine;

public class LoadAnimalPrefab : MonoBehaviour
{

    void Awake()
    {
        CleanStaticData.Clean();

        GameObject animal = Resources.Load(SelectScene.AnimalPrefabName) as GameObject;
        Instantiate(animal);
    }

}
