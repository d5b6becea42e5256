/*
 * Removes a flea that is touched while canHit is set. It plays the tap sound, resets the hint
 * timer, and then destroys its first child and this component at once, so FleaTask sees the count
 * drop in that frame.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class FleaTap : MonoBehaviour
{
    public bool canHit;
    void On_TouchStart(Gesture gesture)
    {
        if (canHit)
        {
            if (gesture.pickedObject == gameObject)
            {
                AnimalAudio.FleaTap();
                HintListener.Instance.ResetListenUserInput();
                DestroyImmediate(transform.GetChild(0).gameObject);
                DestroyImmediate(this);
            }
        }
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
