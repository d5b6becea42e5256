/*
 * Sets up the office scene. On Start it hides the back-to-waiting-room button and the tap
 * collider, and it swaps in the sunglasses material when the animal's disease is Sunburn. When
 * UI_Dark_Obj raises EventOnLight, both are shown again; the handler is subscribed only while this
 * component is enabled.
 */
using UnityEngine;

public class DoctorOffice : MonoBehaviour
{
    [SerializeField]
    UnityEngine.Material sunGlassMat;

    GameObject exitTrigger;

    void Start()
    {
        exitTrigger = GameObject.Find("Canvas_Office").transform.Find("Btn_BackToWaitingRoom").gameObject;
        exitTrigger.SetActive(false);
        SkipMovie.Instance.HideTapCollider();
        if (AnimalBase.Instance.disease == DiseaseType.Sunburn) {
            GameObject.Find("Office/D21_Wardrobe_glasses/D21_WardrobeEyeSightTest").GetComponent<Renderer>().sharedMaterial = sunGlassMat;
        }
    }

    void EnterTrigger2D() {
        exitTrigger.SetActive(true);
        SkipMovie.Instance.ShowTapCollider(true);
    }
    void OnEnable()
    {
        UI_Dark_Obj.EventOnLight += EnterTrigger2D;
    }
    void OnDisable()
    {
        UI_Dark_Obj.EventOnLight -= EnterTrigger2D;
    }
}
