/*
 * Puts a scarf on the animal, in the same way as the other worn items. The static CurrentWear lets
 * one scarf be worn at a time. Applying a scarf takes off the previous one, binds this one,
 * removes it from the animal's bye-bye tools and hides the object found as Scarf_obj. The back
 * button shows once no hat or sock remains on the bye-bye list. While the scarf is not worn,
 * Update keeps its collider enabled only at or above a fixed height.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class Scarf : WardrobeTool
{
    [HideInInspector]
    public bool isWear = false;

    /// <summary>
    /// Shared by every Scarf instance.
    /// </summary>
    private static GameObject CurrentWear = null;

    private Collider _collider = null;
    private Transform _transform = null;

    // Scarf combine 
    GameObject scarfmesh;

    protected override void OnTool(Gesture gesture)
    {
        ToolActionStart();

        // 檢查是否還有物件先wear
        if (CurrentWear != null)
        {
            // The previously worn scarf is reset, returned and marked as not worn before this one
            // takes its place.
            CurrentWear.GetComponent<TreatTool>().ResetTool();
            CurrentWear.GetComponent<WardrobeTool>().ReturnOriginPos();
            CurrentWear.GetComponent<Scarf>().isWear = false;
        }
        CurrentWear = gameObject;

        isWear = true;
        _collider.enabled = false;
        GetComponent<BindMesh>().working = true;

        EyeLookAtTool(gesture, animal, false);

        animal.RemoveByebyeTool(this);
        animal.CheckByebyeComplete();

        animal.OnExtraTool(this);

        ToolAudio.ClothesScarfApply();
        HintListener.Instance.ListenInput(this);

        // Scarf combine
        if (scarfmesh != null)
        {
            // scarfmesh is looked up by name once in OnStart; if no object has that name it stays
            // null and this step is skipped.
            scarfmesh.SetActive(false);
        }


		// The back button appears only when neither a hat nor a sock is still a bye-bye tool.
		if( !animal.CompareToByebyeTool(ToolType.Hat) && !animal.CompareToByebyeTool(ToolType.Sock) )
		WardrobeTask.Instance.ShowBackButton ();
    }

    protected override void OnAwake()
    {
        type = ToolType.Scarf;
        toolName = "Scarf";
    }

    protected override void OnStart()
    {
        base.OnStart();

        _collider = GetComponent<Collider>();
        _transform = transform;

        // Scarf combine
        scarfmesh = GameObject.Find("Scarf_obj");
    }

    void Update()
    {
        CheckActionComplete();
        OutSideTool();

		// The collider is re-enabled only while the scarf is unworn and high enough; a worn scarf
		// keeps it off.
		if ( !isWear )
		_collider.enabled = _transform.position.y >= 0.5121265f;
    }
}
