/*
 * When layer 0 is in stateName past 0.3 of its clip, this turns on the Renderer of the object at
 * goPath under the animal, or logs that it is missing.
 */
using UnityEngine;

public class EnableGoRenderer : StateMachineBehaviour
{
    public string goPath = "bat_skin_mesh/UNITY_Tools/Bowtie";

    public string stateName;
    bool isAction;
    /// <summary>
    /// Neither public nor serialized, so the 0.3 threshold cannot be changed in the Inspector.
    /// </summary>
    float time = 0.3f;

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!isAction)
        {
            if (animator.GetCurrentAnimatorStateInfo(0).IsName(stateName))
            {
                if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime > time)
                {
                    isAction = true;
                    // Transform.Find searches below the animal and also finds inactive children;
                    // the object it finds needs a Renderer.
                    Transform obj = AnimalBase.Instance.transform.Find(goPath);
                    if (obj != null)
                    {
                        obj.GetComponent<Renderer>().enabled = true;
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
