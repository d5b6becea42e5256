/*
 * Manages a bar of tool slots, one per child transform, each given a ToolStatus tied to a scene
 * TreatTool of the same type. InitBar must run before the lookup methods, since the slot list is
 * null until then. Events from AnimalBase and TreatTool then drive the slots: removing a tool only
 * flags its slot, touching a tool enlarges its slot and shrinks the others while applying any
 * pending check marks, and completing a tool shrinks and checks its slot. Update shrinks the
 * non-XRay slots whenever no tool is held.
 */
using System.Collections.Generic;
using UnityEngine;

public class StatusBar : MonoBehaviour
{
    public static StatusBar Instance;

    private List<ToolStatus> list;
    
    /// <summary>
    /// Children beyond toolsType.Length are hidden. With 5 children and 3 types, children 0 to 2
    /// get a ToolStatus and children 3 and 4 are deactivated. toolsName is read at the same index,
    /// so it needs at least as many entries as the slots in use.
    /// </summary>
    public void InitBar(ToolType[] toolsType, string[] toolsName)
    {
        TreatTool[] treatTools = FindObjectsOfType<TreatTool>();
        list = new List<ToolStatus>();

        for (int i = 0; i < transform.childCount; i++)
        {
            if (i < toolsType.Length)
            {
                ToolStatus status = transform.GetChild(i).gameObject.AddComponent<ToolStatus>();
                // An XRay slot is bound to no tool; any other slot takes the first TreatTool of
                // its type, or stays unbound if none is found.
                if (toolsType[i] == ToolType.XRay)
                {
                    status.tool = null;
                }
                else
                {
                    for (int j = 0; j < treatTools.Length; j++)
                    {
                        if (treatTools[j].type == toolsType[i])
                        {
                            status.tool = treatTools[j];
                            break;
                        }
                    }
                }
                status.SetItem(toolsName[i]);
                list.Add(status);
            }
            else
                transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    public void PlayIndicatorAnimation(ToolType type)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].Type == type)
            {

                break;
            }
        }
    }

    /// <summary>
    /// Only the first slot of the given type is updated, because the loop stops at the first match.
    /// </summary>
    public void SetProgress(ToolType type, float amount)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].Type == type)
            {
                list[i].SetProgress(amount);
                break;
            }
        }
    }

    public void ScaleUp(ToolType type)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].Type == type)
            {
                list[i].ScaleUp();
                break;
            }
        }
    }

    public void ScaleDown(ToolType type)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].Type == type)
            {
                list[i].ScaleDown();
                break;
            }
        }
    }

    /// <summary>
    /// Applies the check mark only to slots already flagged by OnRemoveTreatTool.
    /// </summary>
    public void SetCheck()
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].check)
                list[i].SetCheck();
        }
    }

    public void SetCheck(ToolType type)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].Type == type)
            {
                list[i].SetCheck();
                break;
            }
        }
    }

    /// <summary>
    /// This only sets the flag; the mark is shown later by SetCheck() or by the next touch start.
    /// </summary>
    private void OnRemoveTreatTool(ToolType type)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].Type == type)
            {
                list[i].check = true;
                break;
            }
        }
    }

    private void OnTreatToolComplete(TreatTool tool)
    {
        ScaleDown(tool.type);
        SetCheck(tool.type);
    }

    /// <summary>
    /// Every flagged slot is checked again on each touch, whichever tool was touched.
    /// </summary>
    private void OnTouchStart(TreatTool tool)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].Type == tool.type)
            {
                list[i].ScaleUp();
            }
            else
                list[i].ScaleDown();

            if (list[i].check)
                list[i].SetCheck();
        }
    }

    private void OnEnable()
    {
        AnimalBase.EventOnRemoveTreatTool += OnRemoveTreatTool;
        AnimalBase.EventOnTreatToolComplete += OnTreatToolComplete;
        TreatTool.EventOnTouchStart += OnTouchStart;
    }

    private void OnDisable()
    {
        AnimalBase.EventOnRemoveTreatTool -= OnRemoveTreatTool;
        AnimalBase.EventOnTreatToolComplete -= OnTreatToolComplete;
        TreatTool.EventOnTouchStart -= OnTouchStart;
    }

    /// <summary>
    /// Instance refers to whichever StatusBar woke last.
    /// </summary>
    private void Awake()
    {
        Instance = this;
    }
  
    private void Update()
    {
        // The XRay slot is left out, so it keeps whatever scale it last had.
        if (TreatTool.CurrentTool == null && list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if(list[i].Type != ToolType.XRay)
                    list[i].ScaleDown();
            }
        }
    }
}
