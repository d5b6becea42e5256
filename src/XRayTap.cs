/*
 * A tappable X-ray item: the first touch on it plays its Action animation, removes its collider at
 * once so it can't count twice, adds XRayTask progress, then destroys the object one second later.
 */
using System;
using UnityEngine;
using HedgehogTeam.EasyTouch;


public class XRayTap : MonoBehaviour
{
    void On_TouchStart(Gesture gesture)
    {
        if (gesture.pickedObject != gameObject)
        {
            return;
        }

        transform.GetComponent<Animator>().SetTrigger("Action");
        DestroyImmediate(transform.GetComponent<Collider>());
        
        XRayTask.Instance.SetProgressAdd();
        OfficeAudioManager.Instance.XRayItemTap();
        HintListener.Instance.ResetListenUserInput();
        Invoke("InvokeDestroy", 1);
    }

    void InvokeDestroy()
    {
        Destroy(gameObject);
    }

    void OnEnable()
    {
        EasyTouch.On_TouchStart += On_TouchStart;
    }

    void OnDisable()
    {
        EasyTouch.On_TouchStart -= On_TouchStart;
    }
}
