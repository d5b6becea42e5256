/*
 * Routes EasyTouch touch events to tools through TreatTool.TouchTable, using the picked object
 * name + finger index + event name as key. It subscribes when enabled and unsubscribes on disable
 * and destroy. Removing an unsubscribed handler from a C# event does nothing, so the double
 * unsubscribe is harmless.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class UserInput : MonoBehaviour
{
    void OnEnable()
    {
        EasyTouch.On_TouchStart += On_TouchStart;
        EasyTouch.On_TouchDown += On_TouchDown;
        EasyTouch.On_TouchUp += On_TouchUp;
    }

    void OnDisable()
    {
        UnsubscribeEvent();
    }

    void OnDestroy()
    {
        UnsubscribeEvent();
    }

    void UnsubscribeEvent()
    {
        EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_TouchDown -= On_TouchDown;
        EasyTouch.On_TouchUp -= On_TouchUp;
    }

    void On_TouchEvent(Gesture gesture, string eventName)
    {
        if (gesture.pickedObject == null) return;
        // For example, finger 1 pressing "Thermometer" gives "Thermometer1TouchDown". A missing
        // key is copied from the finger-0 entry, and gestures on unregistered objects are ignored.
        string key = gesture.pickedObject.name + gesture.fingerIndex + eventName;
        if (!TreatTool.TouchTable.ContainsKey(key))
        {
            if (!TreatTool.AddTouchTable(gesture.pickedObject.name, gesture.fingerIndex, eventName)) return;
        }
        TreatTool.OnTouchHandle event_ = TreatTool.TouchTable[key];
        if (event_ != null)
            event_(gesture);
    }

    void On_TouchStart(Gesture gesture)
    {
        On_TouchEvent(gesture, "TouchStart");
    }

    void On_TouchDown(Gesture gesture)
    {
        On_TouchEvent(gesture, "TouchDown");
    }

    void On_TouchUp(Gesture gesture)
    {
        On_TouchEvent(gesture, "TouchUp");
    }
}
