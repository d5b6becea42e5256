/*
 * Wardrobe glasses, one pair worn at a time through the static CurrentWear. Using a pair resets
 * and returns the previous pair, then binds this one and registers it with the animal. It also
 * swaps the eye chart material to the one indexed by the pair's vision level. A High pair also
 * plays a success sound and shows the back button.
 */
using UnityEngine;

public class Glasses : WardrobeTool
{
    private enum VisionLevel
    {
        High,
        Medium,
        Low
    };

    [SerializeField]
    private bool complex;
    [SerializeField]
    private VisionLevel visionLevel;

    [SerializeField]
    private Material[] eysSightMat;
    private Renderer eysSight;

    private static GameObject CurrentWear = null;

    protected override void OnTool(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        ToolActionStart();
        // Resets the pair worn before, sends it back and sets its rotation before this pair
        // becomes CurrentWear.
        if (CurrentWear != null)
        {
            CurrentWear.GetComponent<TreatTool>().ResetTool(true);
            CurrentWear.GetComponent<WardrobeTool>().ReturnOriginPos();
            CurrentWear.transform.localEulerAngles = new Vector3(0, 90, -90);
        }

        CurrentWear = gameObject;
        GetComponent<Collider>().enabled = false;
        GetComponent<BindMesh>().working = true;
        EyeLookAtTool(gesture, animal, false);
        animal.RemoveByebyeTool(this);
        animal.CheckByebyeComplete();
        animal.OnExtraTool(this);

        // The enum order indexes the array (High 0, Medium 1, Low 2), so eysSightMat needs at
        // least three entries.
        eysSight.sharedMaterial = eysSightMat[(int)visionLevel];

        if (visionLevel == VisionLevel.High)
        {
            DoctorOfficeAudio.TreatSuccessSmall();

            WardrobeTask.Instance.ShowBackButton();
        }
        HintListener.Instance.ListenInput(this);
    }

    protected override void OnAwake()
    {
        type = ToolType.Glasses;
        toolName = "Glasses";
        // With complex set, the animation name follows the vision level and no longer uses plain
        // Glasses.
        if (complex)
        {
            toolName = visionLevel == VisionLevel.High ? "GlassesHappy" : "GlassesSad";
        }
    }

    protected override void OnStart()
    {
        eysSight = GameObject.Find("Office/D21_Wardrobe_glasses/D21_WardrobeEyeSightTest").GetComponent<Renderer>();
        base.OnStart();
    }
}
