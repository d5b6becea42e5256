/*
 * Puts a hat on the animal. OnTool takes off the hat worn before, tracked through the static
 * CurrentWear that all Hat instances share, and binds this one. It then removes the hat from the
 * animal's bye-bye tools and shows the wardrobe back button once no scarf or sock is left on that
 * list. While the hat is not worn, Update keeps its collider enabled only at or above a fixed
 * height.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class Hat : WardrobeTool
{
    [HideInInspector]
    public bool isWear = false;

    /// <summary>
    /// Static, so across all hats only one counts as worn at a time.
    /// </summary>
    private static GameObject CurrentWear = null;

    private Collider _collider = null;
    private Transform _transform = null;

    protected override void OnTool(Gesture gesture)
    {
        ToolActionStart();
        ToolAudio.ClothesHatApply();

        // 檢查是否還有物件先wear
        if (CurrentWear != null)
        {
            // If this same hat is applied again, it is first reset and returned, then bound again
            // below.
            CurrentWear.GetComponent<TreatTool>().ResetTool();
            CurrentWear.GetComponent<WardrobeTool>().ReturnOriginPos();
            CurrentWear.GetComponent<Hat>().isWear = false;
        }
        CurrentWear = gameObject;

        isWear = true;
        // Stays disabled while worn, because Update touches the collider only when isWear is
        // false.
        _collider.enabled = false;
        GetComponent<BindMesh>().working = true;

        EyeLookAtTool(gesture, animal, false);

        animal.RemoveByebyeTool(this);
        animal.CheckByebyeComplete();

        animal.OnExtraTool(this);

        HintListener.Instance.ListenInput(this);

		// The back button appears only when neither a scarf nor a sock is still a bye-bye tool of
		// the animal.
		if( !animal.CompareToByebyeTool(ToolType.Scarf) && !animal.CompareToByebyeTool(ToolType.Sock) )
		WardrobeTask.Instance.ShowBackButton ();
    }

    protected override void OnAwake ()
    {
        type = ToolType.Hat;
        toolName = "Hat";
    }

    protected override void OnStart()
    {
        base.OnStart();

        _collider = GetComponent<Collider>();
        _transform = transform;
    }

    void Update ()
    {
        CheckActionComplete();
        OutSideTool();

		if ( !isWear )
		_collider.enabled = _transform.position.y >= 0.4483738f;
    }
}
