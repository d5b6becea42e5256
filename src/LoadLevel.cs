using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevel : MonoBehaviour
{
    /// <summary>
    /// 誰來呼叫：Unity Button按鈕OnClick事件
    /// 預期結果：請求載入關卡
    /// </summary>
    public void GameLoadLevel()
    {
        
        //開啟黑幕過渡
        UI_Dark_Obj.fadeout = true;

        // Waits one second so the fade to black finishes before the scene changes.
        Invoke("StartLoadLevel", 1.0f);
    }

    private void StartLoadLevel()
	{
		//關閉黑幕
		UI_Dark_Obj.fadeout = false;

        //指定關卡(0主畫面，非0則非主畫面有讀取中畫面)
        GameLoading.level = 0;

        //關卡名稱
        GameLoading.levelName = loadLevelName;

        //執行讀取(loading.unity就是進度條)
        SceneManager.LoadScene("Loading");
        
    }
    /// <summary>
    /// 結束程式
    /// </summary>
    public void QuitGame()
    {

        //Windows系統
        Application.Quit();
    }
    #region 參數
    /// <summary>
    /// 工作說明：要轉換的關卡名稱
	/// </summary>
    public string loadLevelName;
    #endregion
}
