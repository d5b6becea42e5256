/*
 * Puts a sock on the animal, in the same way as the hat and scarf. The static CurrentWear lets one
 * sock be worn at a time. Applying a sock takes off the previous one, binds this one and removes
 * it from the bye-bye tools. The back button shows once no scarf or hat remains on the bye-bye
 * list. While the sock is not worn, Update keeps its collider enabled only at or above a fixed
 * height.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class Sock : WardrobeTool
{
    [HideInInspector]
    public bool isWear = false;

    /// <summary>
    /// Shared by all Sock instances.
    /// </summary>
    private static GameObject CurrentWear = null;

    private Collider m_Collider = null;
    private Transform m_Transform = null;

    protected override void OnTool(Gesture gesture)
    {
        ToolActionStart();

        // 檢查是否還有物件先wear
        if (CurrentWear != null)
        {
            // The sock worn before is reset, returned and marked unworn; this happens even when it
            // is this same sock.
            CurrentWear.GetComponent<TreatTool>().ResetTool();
            CurrentWear.GetComponent<WardrobeTool>().ReturnOriginPos();
            CurrentWear.GetComponent<Sock>().isWear = false;
        }
        CurrentWear = gameObject;

        isWear = true;
        m_Collider.enabled = false;
        GetComponent<BindMesh>().working = true;

        EyeLookAtTool(gesture, animal, false);

        animal.RemoveByebyeTool(this);
        animal.CheckByebyeComplete();

        animal.OnExtraTool(this);

        ToolAudio.ClothesHatApply();
        HintListener.Instance.ListenInput(this);

		// The back button appears only when neither a scarf nor a hat is still a bye-bye tool.
		if( !animal.CompareToByebyeTool(ToolType.Scarf) && !animal.CompareToByebyeTool(ToolType.Hat) )
		WardrobeTask.Instance.ShowBackButton ();
    }

    protected override void OnAwake ()
    {
        type = ToolType.Sock;
        toolName = "Sock";
    }

    protected override void OnStart()
    {
        base.OnStart();

        m_Collider = GetComponent<Collider>();
        m_Transform = transform;
    }

    void Update ()
    {
        CheckActionComplete();
        OutSideTool();

		// A worn sock keeps its collider disabled; only an unworn sock is toggled by height.
		if ( !isWear )
		m_Collider.enabled = m_Transform.position.y >= 0.4483738f;
    }
}
