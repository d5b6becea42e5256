using UnityEngine;
using UnityEngine.SceneManagement;
/**
 * the Button component use this to load into the other scene
 */
public class UILoadLevel : MonoBehaviour
{
    /**
     * back to the intro scene from the credits scene
     * including fade
     */
    private bool once;
    public void ToMenu()
    {
        // Guards against repeated taps or Escape presses starting several fades and loads.
        if (!once)
        {
            once = true;
            // true sends the load through the Loading scene rather than loading IntroMenu
            // directly.
            Camera.main.GetComponentInChildren<UI_Dark_Obj>().LoadScenes("IntroMenu", true);
            UIAudio.PlayClick();
            FabricAudio.Instance.FadeOut("musicCredits");
        }
    }
    /**
     * to the credits scene
     */
    public void ToCredits()
    {
        GameObject.Find("Canvas_World").SetActive(false);
        IntroMenuMgr.Instance.transform.Find("Shot2/IntroAnimation_Shot2/E05_SpiderCredits/E05_Spider@Credits_idle").GetComponent<Animator>().SetTrigger("Action");
    }
    /**
     * to the waiting room after the intro
     */
    public void ToWaitingRoom()
    {
        GameObject.Find("Canvas_World").SetActive(false);

        IntroMenuMgr.Instance.transform.Find("Shot2/IntroAnimation_Shot2/C01_TreehouseElements").GetComponent<Animator>().SetTrigger("Start");
        IntroMenuMgr.Instance.transform.Find("Shot2/IntroAnimation_Shot2/C01_TreehouseElements/Elevator_Anim/C09_Intro_Shot02@ComeIn").GetComponent<Animator>().SetTrigger("Start");

        // Makes the next waiting room load bring every animal back.
        ManagerWaitingRoom.isShowAllAnimals = true;
    }
    /**
     * Skip the intro scene 
     */
    public void ToSkipIntro()
    {
        IntroMenuMgr.Instance.SkipIntroEnterMenu();
    }
    /**
     * Skip to the dummy page scene 
     * for test perpose
     */
    public void ToDummyPage()
    {
        SceneManager.LoadScene("F01_DummyPage");
    }
    /**
     * back to waiting room from doctor office scene
     */
    public void BackToWaitingRoom()
    {
        // Turned back on because leaving the waiting room for the office turned it off.
        Input.multiTouchEnabled = true;

        GameObject GO = GameObject.Find("Canvas_Office");
        if (GO != null)
        {
            GO.SetActive(false);
        }

        // Test runs return to the test page instead of the waiting room.
        if (SelectScene.JustTest)
            UI_Dark_Obj.Instance.LoadScenes("F01_DummyPage");
        else
            UI_Dark_Obj.Instance.LoadScenes(GameUtility.WaitingRoom, false);
    }
    /**
     * back to the doctor office from the wardrode
     */
    public void BackToDoctorOffice()
    {
        WardrobeTask.Instance.Hide();
    }
    void Start()
    {
        // The wardrobe back button starts hidden on every scene that holds this script.
        Transform wardrobeBtn = transform.Find("Btn_BackToDoctorOffice");
        if (wardrobeBtn != null)
        {
            wardrobeBtn.gameObject.SetActive(false);
        }
    }
    /**
     * use the key esc for the exit
     */
    void Update()
    {
        // Escape acts by scene: leaves credits, leaves the office only while its back button is
        // showing, and in the intro only when going back is allowed and the credits button is
        // showing.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Scene scene = SceneManager.GetActiveScene();
            if (scene.name == "Credits")
            {
                ToMenu();
            }
            else if (scene.name == "DoctorOffice" && gameObject.transform.FindChild("Btn_BackToWaitingRoom").gameObject.activeSelf)
            {
                BackToWaitingRoom();
                UIAudio.PlayClick();
            }
            else if (scene.name == "IntroMenu"&&GameLoading.cangoback)
            {
                GameObject tempBtn = GameObject.Find("But_Credits");
                if (tempBtn != null && tempBtn.activeSelf)
                {
                    AndroidSDK.GoBack();
                }
            }
        }
    }
}
