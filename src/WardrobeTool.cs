/*
 * Base for worn items. Starting an action clears TreatTool.CurrentTool, and a reset never moves
 * the item to origin. ReturnOriginPos takes an item off: it stops BindMesh, restores the child
 * scale, parent, local position and rotation, resets child ResetPosRos parts and re-enables the
 * collider. When the picked item changes, the previous wardrobe item is returned this way.
 * OutSideTool shows or hides the first child by height.
 */
using UnityEngine;

using HedgehogTeam.EasyTouch;

public class WardrobeTool : ExtraTool
{
    protected override void ToolActionStart()
    {
        base.ToolActionStart();
        // Once a wardrobe item is applied, no tool counts as the current tool.
        TreatTool.CurrentTool = null;
    }

    public override void ResetTool(bool originPos)
    {    
        // Always passes false, so returning the item is left to ReturnOriginPos.
        base.ResetTool(false);
    }

    protected override void OnPickedItemChange(TreatTool last, TreatTool current)
    {
        base.OnPickedItemChange(last, current);

        // Only a previous item that is itself a wardrobe item is returned to origin.
        WardrobeTool tool = last.GetComponent<WardrobeTool>();
		if (tool != null)
		{
			tool.ReturnOriginPos();
		}
    }

    public void ReturnOriginPos()
    {
        BindMesh bind = transform.GetComponent<BindMesh>();
        if (bind != null)
        {
            bind.working = false;
        }

        transform.GetChild(0).localScale = m_SelectorScale;
        transform.parent = oldParent;
        // Zero local position puts the item back on its original parent's origin.
        transform.localPosition = Vector3.zero;
        transform.localEulerAngles = originRos;

        ResetPosRos[] posRos = transform.GetComponentsInChildren<ResetPosRos>();

        for (int i = 0; i < posRos.Length; i++)
        {
            posRos[i].ResetWork();
        }

        Collider col = GetComponent<Collider>();
        if (col != null)
        {
            col.enabled = true;
        }
    }

    protected override void OnStart()
    {
        base.OnStart();
        // Vertical movement is turned off for every wardrobe item after the base setup.
        isVerticalMove = false;
    }

    protected void OutSideTool()
    {
        // Above 1.34 the first child is visible only while bound, e.g. an unbound item at 1.5 is
        // hidden; at or below 1.34 it is always shown.
        if(transform.position.y > 1.34f)
        {
            if (transform.GetComponent<BindMesh>().working)
            {
                transform.GetChild(0).gameObject.SetActive(true);
            }
            else
            {
                transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        else
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }
     
    }


    void Update()
    {
        CheckActionComplete();
        OutSideTool();
    }
}
