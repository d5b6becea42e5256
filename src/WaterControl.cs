/*
 * Shows a water level by placing a Slicer's cut plane at a fraction between lower and upper marker
 * objects. Awake links the cut model to the slicer, hides the markers and the model's renderer,
 * and starts at full height. Open and Close only toggle the component's enabled flag.
 */
using UnityEngine;
using System.Collections;

public class WaterControl : MonoBehaviour
{

    [SerializeField]
    private Transform cutPlane;
    [SerializeField]
    private Transform cutModel;
    [SerializeField]
    private Transform lowerL;
    [SerializeField]
    private Transform lowerR;
    [SerializeField]
    private Transform upperL;
    [SerializeField]
    private Transform upperR;

    public void Open()
    {
        this.enabled = true;
    }
    public void Close()
    {
        this.enabled = false;
    }

    public void SetWaterHeight(float value)
    {
        SetCutPlanePos(value);
    }
    /// <summary>
    /// This is a coroutine, so it must be started with StartCoroutine. It waits waitTime seconds
    /// and then sets the height.
    /// </summary>
    public IEnumerator SetWaterHeight(float value, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        SetWaterHeight(value);
    }
    //设置CutPlane的位置,height[0,1]是最大和最小高度的Lerp
    private void SetCutPlanePos(float height)
    {
        // x and z come from the midpoint of the upper markers. y interpolates between the lower of
        // each pair, and Lerp clamps height to [0,1]. For example, lower 0, upper 2 and height
        // 0.25 give y = 0.5.
        Vector3 pos = (upperL.transform.position + upperR.transform.position) / 2;
        float upperY = Mathf.Min(upperL.transform.position.y, upperR.transform.position.y);
        float lowerY = Mathf.Min(lowerL.transform.position.y, lowerR.transform.position.y);
        pos.y = Mathf.Lerp(lowerY, upperY, height);
        cutPlane.position = new Vector3(pos.x, pos.y, pos.z);
        // The rotation is fixed and does not follow the markers.
        cutPlane.rotation = Quaternion.Euler(0, -180, 90);

    }
    void Awake()
    {
        cutPlane.GetComponent<Slicer>().cutModel = cutModel;
        cutModel.GetComponent<MeshRenderer>().enabled = false;
        if (cutModel.GetComponent<Sliceable>() == null)
        {
            cutModel.gameObject.AddComponent<Sliceable>();
        }
        lowerL.GetComponent<MeshRenderer>().enabled = false;
        lowerR.GetComponent<MeshRenderer>().enabled = false;
        upperL.GetComponent<MeshRenderer>().enabled = false;
        upperR.GetComponent<MeshRenderer>().enabled = false;
        SetWaterHeight(1);
    }
    // Use this for initialization
    void Start()
    {

    }
}
