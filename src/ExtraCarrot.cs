/*
 * Carrot food tool. Using it disables its collider and plays a bite sound 1.3 seconds later, but
 * only when the serialized AnimalSick name is Bunny_Wound. Completion hides its first child.
 */
using UnityEngine;

public class ExtraCarrot : ExtraTool
{
    [SerializeField]
    private string AnimalSick;

    /// <summary>
    /// When another tool is picked, a carrot that is already in use is finished instead of just
    /// being reset.
    /// </summary>
    protected override void OnPickedOthers()
    {
        if (isActioning || isActionComplete)
        {
            OnToolComplete();
        }
        else
        {
            ResetTool();
        }
    }

    protected override void OnToolComplete()
    {
        base.OnToolComplete();

        transform.GetChild(0).gameObject.SetActive(false);
    }

    protected override void OnTool(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        base.OnTool(gesture);
        Invoke("EatFruitAudio", 1.3f);
        transform.GetComponent<Collider>().enabled = false;
    }

    private void EatFruitAudio()
    {
        if (AnimalSick == "Bunny_Wound")
        {
            FabricAudio.Instance.Play("appleBite/bunny");
        }
    }

    protected override void OnAwake()
    {
        type = ToolType.Carrot;
        toolName = "Food";
    }
}
