/*
 * Each exit from the animator state deactivates the object at goPath, found with GameObject.Find,
 * which returns only active objects. If nothing is found, a message is logged instead.
 */
using UnityEngine;

public class DisableGoExit : StateMachineBehaviour
{
    public string goPath = "E04_Bunny_Main/E04_BunnyBumper/bumper_OBJ/fruit/carrot";

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameObject obj = GameObject.Find(goPath);
        if (obj != null)
        {
            obj.SetActive(false);
        }
        else
        {
            UnityEngine.Debug.Log("Not find object");
        }
    }
}
