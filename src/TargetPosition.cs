/*
 * Moves this object between its starting local position and changePoint, depending on whether
 * Btn_BackToDoctorOffice is active. It polls the button every frame and acts only when the state
 * changes.
 */
using UnityEngine;

public class TargetPosition : MonoBehaviour
{
    #region Public Variable
    /// <summary>
	/// 轉換後的位置
	/// </summary>
    public Vector3 changePoint;
    /// <summary>
    /// 按鈕BackToDoctorOffice
    /// </summary>
    GameObject but_BackTo_DoctorOffice;
    #endregion
    #region Private Variable
    /// <summary>
    /// 轉換前的位置
    /// </summary>
    Vector3 startPoint;
    /// <summary>
    /// 開關
    /// </summary>
    bool isOnce;
    /// <summary>
    /// 紀錄按鈕顯示狀態
    /// </summary>
    bool oldValue;
    #endregion
    // Use this for initialization
    void Awake()
    {
        //找出場景上的按鈕
        but_BackTo_DoctorOffice = GameObject.Find("Btn_BackToDoctorOffice");
    }

    void Start()
    {
        startPoint = transform.localPosition;
    }

    void Update()
    {
        // The button is found by name in Awake, and GameObject.Find skips inactive objects, so a
        // button that is hidden at that time is never tracked.
        if(but_BackTo_DoctorOffice != null)
        {
            // oldValue starts false, so an active button on the first frame moves the object to
            // changePoint, while an inactive one causes no move.
            if (but_BackTo_DoctorOffice.activeInHierarchy != oldValue)
            {
                if (but_BackTo_DoctorOffice.activeInHierarchy)
                {
                    ChangePosition(true);
                }
                else
                { 
                    ChangePosition(false);
                }

                oldValue = but_BackTo_DoctorOffice.activeInHierarchy;
            }
        }
    }

    /// <summary>
    /// 預設工作要執行的內容
    /// ，檢視點：布林(轉換後的位置)
    /// ，傳回類型：無
    /// 物件名稱：阿魔署
    /// </summary>
    public void ChangePosition(bool isChange)
    {
        if(isChange)
        {
            transform.localPosition = changePoint;
        }
        else
        {
            transform.localPosition = startPoint;
        }
        
    }
}
