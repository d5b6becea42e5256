/*
 * Blocks tool picking once the tool selector reports it has finished lowering, listening only
 * while this component is enabled.
 */
using UnityEngine;

/// <summary>
/// 蜘蛛碎裂药物特殊处理
/// </summary>
public class SpiderBrokenBones : MonoBehaviour 
{
    /// <summary>
    /// 工具栏下降完毕后,不允许取工具
    /// </summary>
    private void ToolSelectorDownComplete()
    {
        ToolSelector.Instance.CanPickTool = false;
    }

    private void OnEnable()
    {
        ToolSelector.EventToolSelectorDownComplete += ToolSelectorDownComplete;
    }

    private void OnDisable()
    {
        ToolSelector.EventToolSelectorDownComplete -= ToolSelectorDownComplete;
    }
}
