/*
 * A tool with type NUM_TOOL and name "Useless" that looks like the prop chosen by toolType. While
 * it is dragged the animal's eyes follow it according to the animal's state. At start it moves the
 * prop's box part into the slot so the box stays behind when the tool is lifted.
 */
using HedgehogTeam.EasyTouch;
using UnityEngine;

public class UselessTool : TreatTool
{
    [SerializeField] ToolType toolType;
    public ToolType UselessType { get { return toolType; } }
    protected override void TouchDown(Gesture gesture)
    {
        // The animal looks at the tool in FollowWorry, Cure and FollowHappy, but not in Treat,
        // Deny and DenyHappy. In Idel the tool is not moved at all.
        switch (animal.state)
        {
            case AnimalState.Idel:
                break;
            case AnimalState.FollowWorry:
                EyeLookAtTool(gesture, animal, true);
                break;
            case AnimalState.Treat:
                EyeLookAtTool(gesture, animal, false);
                break;
            case AnimalState.Cure:
                EyeLookAtTool(gesture, animal, true);
                break;
            case AnimalState.FollowHappy:
                EyeLookAtTool(gesture, animal, true);
                break;
            case AnimalState.Deny:
                EyeLookAtTool(gesture, animal, false);
                break;
            case AnimalState.DenyHappy:
                EyeLookAtTool(gesture, animal, false);
                break;
        }
    }
    protected override void OnAwake()
    {
        // OnAwake runs from Awake, so these values are set before Start and the first touch.
        type = ToolType.NUM_TOOL;
        toolName = "Useless";
    }
    protected override void OnStart()
    {
        Transform boxD12 = transform.Find("D12_Tissue/D12_Tissue_Box");
        if (boxD12 != null)
            boxD12.parent = transform.parent;



        switch (toolType)
        {
            case ToolType.Plaster:
                // The plaster box is detached after half a second rather than at once.
                Invoke("OnStartEndPlaster",0.5f);
                break;
            case ToolType.Thermometer:
                transform.GetChild(0).localEulerAngles = new Vector3(0f, 0f, -56f);
                break;
        }
    }
    void OnStartEndPlaster()
    {
        transform.GetChild(0).Find("D07_PlasterBox_Main").parent = transform.parent;
    }

}
