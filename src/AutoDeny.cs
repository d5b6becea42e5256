/*
 * Watches tool touches. When a touch starts with a tool the animal accepts neither as treatment
 * nor as extra tool, it calls AutoDenyTool once if the touch is still held after half a second. A
 * touch up cancels the wait.
 */
using UnityEngine;

public class AutoDeny : MonoBehaviour
{
    const float denyTimeMax = 0.5f;
    float denyTimer;

    bool listenDeny;

    void OnTouchStart(TreatTool tool)
    {
        if (AnimalBase.Instance.CompareToTreatTool(tool.type) || AnimalBase.Instance.CompareToExtraTool(tool.type))
        {
            return;
        }

        listenDeny = true;
        denyTimer = 0;
    }

    void OnTouchUp(TreatTool tool)
    {
        listenDeny = false;
    }

    void OnEnable()
    {
        TreatTool.EventOnTouchStart += OnTouchStart;
        TreatTool.EventOnTouchUp += OnTouchUp;
    }

    void OnDisable()
    {
        TreatTool.EventOnTouchStart -= OnTouchStart;
        TreatTool.EventOnTouchUp -= OnTouchUp;
    }

    void Update()
    {
        if (listenDeny)
        {
            denyTimer += Time.deltaTime;
            // The test is strictly greater, so at 60 frames per second about 31 frames pass before
            // the deny fires.
            if (denyTimer > denyTimeMax)
            {
                AnimalBase.Instance.AutoDenyTool();
                listenDeny = false;
            }
        }
    }
}
