/*
 * While enabled, checks after every treat-tool removal whether all treatment is done. When it is,
 * it clears the thermometer's fever flag and unsubscribes, so the flag is cleared once.
 */
using UnityEngine;

public class ThermometerFever : MonoBehaviour
{
    private void EventOnRemoveTreatTool(ToolType tool)
    {
        if (AnimalBase.Instance.CompleteTreatTool())
        {
            ExtraThermometer.Instance.fever = false;
			AnimalBase.EventOnRemoveTreatTool -= EventOnRemoveTreatTool;
        }
    }
    void OnEnable()
    {
        AnimalBase.EventOnRemoveTreatTool += EventOnRemoveTreatTool;
    }
    void OnDisable()
    {
        // Removing a handler that is no longer subscribed has no effect in C#, so this is fine
        // after the self-removal above.
        AnimalBase.EventOnRemoveTreatTool -= EventOnRemoveTreatTool;
    }
}
