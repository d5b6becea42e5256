/*
 * Sets up the waiting room: loads the AnimalRoot prefab, collects its animals, and shows all of
 * them, keeps their saved states, or switches to the ending. Static fields carry state across
 * scene loads: CurrentAnimalNum, whether the camera intro has played, and the selected animal's
 * name and order. A touch that starts and ends on the same animal with an AnimalOrder locks
 * further picks, fades the screen, and after 1.2 seconds loads the doctor office with a prefab
 * name taken from the chosen animator controller. With no animals left, Awake loads the ending
 * scene instead.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;
using UnityEngine.SceneManagement;


public class ManagerWaitingRoom : MonoBehaviour
{
    [SerializeField]
    private bool m_TestEndingScene;

    /// <summary>
    /// Reset to 7 whenever all animals are shown; zero or less sends Awake to the ending.
    /// </summary>
    public static int CurrentAnimalNum = 7;

    private GameObject[] m_Animals;
    private AnimalOrder animalOrder;
    private GameObject selectAnimal;
    private bool isAllHide=false;
    
    private GameObject m_AnimalRoot;

    private WaitingRoomCamera m_WaitRoomCameraMove;

    /// <summary>
    /// Static, so the camera intro plays only on the first waiting-room entry in a session.
    /// </summary>
    private static bool isOnceEnterScene = false;
    public static bool isShowAllAnimals = false;

    public static int SelectAnimalCurrentIndex;
    public static string SeletcAnimalName;

    private bool selectOnce;
    private void FindAnimals()
    {
        Transform animalRoot = m_AnimalRoot.transform.Find("Animals");

        m_Animals = new GameObject[animalRoot.childCount];

        for (int i = 0; i < m_Animals.Length; i++)
        {
            m_Animals[i] = animalRoot.GetChild(i).gameObject;
        }
    }
    private bool CheckWaittingRoomIsNull()
    {
        // The room counts as empty when the count is used up or when no collected animal is active
        // in the hierarchy.
        if (CurrentAnimalNum <= 0)
        {
            return true;
        }

        for (int i = 0; i < m_Animals.Length; i++)
        {
            if (m_Animals[i].activeInHierarchy)
            {
                return false;
            }
        }

        return true;
    }
    private void ShowAllAnimals()
    {
        CurrentAnimalNum = 7;

        for (int i = 0; i < m_Animals.Length; i++)
        {
            m_Animals[i].SetActive(true);

            //如果这个动物是被存储的
            if (PlayerPrefs.HasKey(m_Animals[i].name))
            {
                // Setting the Last key to -1 stops AnimalOrder.Start from hiding this animal.
                PlayerPrefs.SetInt("Last" + m_Animals[i].name, -1);
            }
        }
    }
    private void CtrlAnimalShow()
    {
        m_AnimalRoot.SetActive(true);
    }
    private void LoadAnimalScene()
    {
        UI_Dark_Obj.fadeout = false;

        // Depends on animalOrder having been set by a touch. Example: a controller named
        // WaitingRoom_Fox gives the prefab name Fox.
        SelectScene.AnimalPrefabName = animalOrder.animalConfigList[animalOrder.order].animatorContrl.name.Replace("WaitingRoom_", string.Empty);
        SelectScene.JustTest = false;
        Input.multiTouchEnabled = false;
         
        SceneManager.LoadScene(GameUtility.DoctorOffice);
    }
    private void On_TouchStart(Gesture gesture)
    {
        // Any touch stops the camera animation, unless every animal is already hidden.
        if (!isAllHide)
        {
            m_WaitRoomCameraMove.DisableAnimator();
        }
        for (int i = 0; i < m_Animals.Length; i++)
        {
            if (gesture.pickedObject == m_Animals[i])
            {
                UIAudio.PlayClick();
                selectAnimal = gesture.pickedObject;
            }
        }
    }
    private void On_TouchUp(Gesture gesture)
    {
        // The release must land on the same object that was picked at touch start; selectOnce then
        // blocks any second pick.
        if (selectAnimal != null && gesture.pickedObject == selectAnimal)
        {
            if(gesture.pickedObject.GetComponent<AnimalOrder>()!=null&&!selectOnce)
            {
                animalOrder = gesture.pickedObject.GetComponent<AnimalOrder>();

                SeletcAnimalName = animalOrder.gameObject.name;

                // GetOrder also reapplies that configuration and raises EventConfigAnimal.
                SelectAnimalCurrentIndex = animalOrder.GetOrder();

                // Setting the static flag makes UI_Dark_Obj.Update start darkening the screen.
                UI_Dark_Obj.fadeout = true;

                WaitingRoomAudio.ExitWaitingRoom();

                // Uses the same 1.2 second delay as UI_Dark_Obj.LoadScenes, so the screen darkens
                // before the scene changes.
                Invoke("LoadAnimalScene", 1.2f);

                GameObject ui = GameObject.Find("Canvas_WaitingRoom");
                if (ui != null)
                {
                    ui.SetActive(false);
                }
                selectOnce = true;

                // Disables all animal colliders so no further touch can pick an animal.
                AnimalTriggerManager.Instance.HideAnimalTrigger();
            }
        }
    }

    void OnEnable()
    {
        // Touch handlers are hooked only while animals remain.
        if (CurrentAnimalNum != 0)
        {
            EasyTouch.On_TouchStart += On_TouchStart;
            EasyTouch.On_TouchUp += On_TouchUp;
        }
    }
    void OnDisable()
    {
        if (CurrentAnimalNum != 0)
        {
            EasyTouch.On_TouchStart -= On_TouchStart;
            EasyTouch.On_TouchUp -= On_TouchUp;
        }
    }
    void Awake()
    {
        if (m_TestEndingScene)
        {
            // The test flag forces the ending path.
            CurrentAnimalNum = 0;
        }

        m_WaitRoomCameraMove = Camera.main.GetComponent<WaitingRoomCamera>();

        // 没有动物说话，跳到结局场景
        if (CurrentAnimalNum <= 0)
        {
            // Loaded additively, so the waiting room stays loaded under the ending scene.
            SceneManager.LoadScene(GameUtility.EndingScene, LoadSceneMode.Additive);
            m_WaitRoomCameraMove.PlayCameraAnimation(true);
            return;
        }

        //加载动物
        var prefab = Resources.Load("Prefab/AnimalRoot") as GameObject;
        // A fresh instance is made on each load; renaming it removes the "(Clone)" suffix.
        m_AnimalRoot = Instantiate(prefab);
        m_AnimalRoot.name = "AnimalRoot";

        FindAnimals();

        //显示动物
        if (isShowAllAnimals)
        {
            ShowAllAnimals();
            isShowAllAnimals = false;
        }
        else
        {
            // Only activates the root and leaves each animal's own active state as it is.
            CtrlAnimalShow();
        }

        //检查是否动物都已经说话了
        isAllHide = CheckWaittingRoomIsNull();

        //如果是，则移动摄像机到结局位置
        if (isAllHide)
        {
            m_WaitRoomCameraMove.PlayCameraAnimation(true);
            GameObject tempObj = GameObject.Find("CameraTranslate");
            if (tempObj != null)
            {
                tempObj.GetComponent<CameraTranslate>().enabled = false;
            }
        }

        // The first entry plays the camera intro; later entries skip it by disabling the camera
        // animator.
        if (!isAllHide)
        {
            if (!isOnceEnterScene)
            {
                m_WaitRoomCameraMove.PlayCameraAnimation(false);
                isOnceEnterScene = true;
            }
            else
            {
                m_WaitRoomCameraMove.DisableAnimator();
            }
        }
    }

    void Start()
    {
        // Zero here means Awake took the ending path. The count is reset to 7 for the next round,
        // and the waiting-room audio is not started.
        if (CurrentAnimalNum == 0)
        {
            CurrentAnimalNum = 7;
        }
        else
        {
            WaitingRoomAudio.EnterWaitingRoom();
        }
    }
}
