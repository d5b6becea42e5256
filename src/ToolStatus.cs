using UnityEngine;
using UnityEngine.UI;
using System;
/// <summary>
/// One status slot in the tool bar: shows a tool's icon dimmed and shrunk until used, a green fill
/// for progress and a check mark when done.
/// </summary>
public class ToolStatus : MonoBehaviour
{
    [HideInInspector]
    public bool scaleUp;
    //波棒的效果
    [HideInInspector]
    public bool check;
    //打勾的效果
    public TreatTool tool;

    Image progress;
    Image itemImage;
    RectTransform item;

    private Vector2 downSize;
    private Vector2 upSize;
    private float scaleDown = 0.8f;
    private Color darkColor = new Color(200f / 255f, 200f / 255f, 200f / 255f);

    public ToolType Type
    {
        get
        {
            // A slot with no tool assigned is the X-ray slot (the X-ray has no TreatTool), so it
            // reports XRay.
            return tool == null ? ToolType.XRay : tool.type;
        }
    }
    /**
     * when clicked, highlight the tool
     * (the x-ray is left out)
     */
    void ClickTool()
    {
        // Tapping the x-ray slot does nothing; every other tool gets highlighted.
        if (Type == ToolType.XRay)
            return;
        HintListener.Instance.isMoveToolPos = false;
        ToolHighlight.Instance.LightOn(tool.transform);
    }
    /**
     * set the value of the jindu
     */
    public void SetProgress(float amount)
    {
        // Expects 0 to 1, as Image.fillAmount clamps to that range.
        progress.fillAmount = amount;
    }
    /**
     * set check
     */
    public void SetCheck()
    {
        // A checked tool always shows a full bar, whatever progress was reported before.
        SetProgress(1);
        check = true;
        transform.Find("GreenOverlay").gameObject.SetActive(true);
        transform.Find("Check").gameObject.SetActive(true);
        // Stays white from here on, because ScaleDown only darkens while check is false.
        itemImage.color = Color.white;
    }
    /**
     * Set the image with name,
     * active it and add listener to it
     */
    public void SetItem(string name)
    {
        // Must run before ScaleUp, ScaleDown or SetProgress, since it fills item, itemImage and
        // progress; if no child matches, item stays null.
        var Items = transform.Find("Items");
        foreach (Transform item in Items)
        {
            if (item.name == name)
            {
                item.gameObject.SetActive(true);
                // A new Button is added on every call, so calling this twice for the same name
                // stacks listeners.
                item.gameObject.AddComponent<Button>().onClick.AddListener(ClickTool);
                this.item = item.transform as RectTransform;
                itemImage = this.item.GetComponent<Image>();
                itemImage.color = darkColor;
                // Sizes are read from the prefab size before shrinking; for a 100x100 icon, down
                // is 80x80 and up is 100x100.
                downSize = this.item.sizeDelta * scaleDown;
                upSize = this.item.sizeDelta;
                this.item.sizeDelta = downSize;
            }
            else
                item.gameObject.SetActive(false);
        }
        progress = transform.Find("GreenFill").GetComponent<Image>();
        SetProgress(0);
        transform.Find("GreenOverlay").gameObject.SetActive(false);
        transform.Find("Check").gameObject.SetActive(false);
    }
    /**
     * scale up the tool which will be used
     */
    public void ScaleUp()
    {
        scaleUp = true;
        // Puts back the full size and brightness of the tool about to be used.
        item.sizeDelta = upSize;
        itemImage.color = Color.white;
    }
    /**
     * scale down 
     */
    public void ScaleDown()
    {
        scaleUp = false;
        item.sizeDelta = downSize;
        // Checked tools keep their white color when shrunk again.
        if(check==false)
        itemImage.color = darkColor;
    }
}
