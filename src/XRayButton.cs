/*
 * Raises the X-ray machine when a touch on this object ends. isHit records the fingers that
 * started on it; a lift counts only when every current touch began here and the finger is still
 * over the object, and then the lowering sound stops and XRayTask.ActionUp runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using HedgehogTeam.EasyTouch;


public class XRayButton : MonoBehaviour
{
    private List<int> isHit = new List<int>();

    private void On_TouchStart(Gesture gesture)
    {
        if (gesture.pickedObject == gameObject && !isHit.Contains(gesture.fingerIndex))
        {
            isHit.Add(gesture.fingerIndex);
        }
    }

    private void On_TouchUp(Gesture gesture)
    {
        // Example: two fingers down with one on the button gives Count 1 against touchCount 2, so
        // that finger is dropped and nothing happens.
        if (isHit.Count != gesture.touchCount)
        {
            if (isHit.Contains(gesture.fingerIndex))
            {
                isHit.Remove(gesture.fingerIndex);
            }
            return;
        }

        if (isHit.Contains(gesture.fingerIndex))
        {
            isHit.Remove(gesture.fingerIndex);
        }

        if (gesture.GetCurrentPickedObject(false) == gameObject)
        {
            DoctorOfficeAudio.StopXRayDown();
            XRayTask.Instance.ActionUp(false);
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
}
