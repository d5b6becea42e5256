/*
 * Switches between the exit button and the exit confirmation dialog, and maps the Escape key to
 * the same actions. Escape opens the dialog while the button shows, and cancels it while the
 * dialog shows. OK only hides the dialog. When a screen fade finishes brightening, the button
 * appears again.
 */
using UnityEngine;

public class ExitDialog : MonoBehaviour
{
    //退出对话框图片
    [SerializeField]
    private GameObject exitDiamlogImage;
    //退出按钮
    [SerializeField]
    private GameObject exitButton;

    public void Exit()
    {
        exitButton.SetActive(false);
        exitDiamlogImage.SetActive(true);
    }
    public void NO()
    {
        exitButton.SetActive(true);
        exitDiamlogImage.SetActive(false);
    }
    /// <summary>
    /// The exit button stays hidden after OK.
    /// </summary>
    public void OK()
    {
        exitDiamlogImage.SetActive(false);
    }
    private void BackTrigger2D()
    {
        exitButton.SetActive(true);
    }
    void OnEnable()
    {
        // With no animals left nothing is subscribed here; disable always removes the handler, as
        // the count may have changed in between.
        if (ManagerWaitingRoom.CurrentAnimalNum != 0)
        {
            UI_Dark_Obj.EventOnLight += BackTrigger2D;
        }
    }
    void OnDisable()
    {
        UI_Dark_Obj.EventOnLight -= BackTrigger2D;
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The button is checked first, so if both were active, Escape opens the dialog.
            if (exitButton.activeSelf)
            {
                Exit();
                UIAudio.PlayClick();
            }
            else if (exitDiamlogImage.activeSelf)
            {
                NO();

                UIAudio.PlayClick();
            }
        }
    }
}
