/*
 * When layer 0 is in stateName and its clip passes the time fraction (0.6 by default), this
 * deactivates the object at goPath or logs that it was not found.
 */
using UnityEngine;

public class DisableGo : StateMachineBehaviour
{
    public string stateName;
    public string goPath = "E04_Bunny_Main/E04_BunnyBumper/bumper_OBJ/fruit/carrot";


    /// <summary>
    /// Never reset, so the action happens only once for this behaviour instance.
    /// </summary>
    bool isAction;
    public float time = 0.6f;

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!isAction)
        {
            if (animator.GetCurrentAnimatorStateInfo(0).IsName(stateName))
            {
                if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime > time)
                {
                    isAction = true;
                    // GameObject.Find only returns active objects, so one that is already hidden
                    // is logged as not found.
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
        }
    }
}
