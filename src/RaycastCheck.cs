/*
 * Casts a ray each frame while check is true and reports what it hits on layerMask through isHit
 * and hitObject. In immediate mode any hit sets isHit at once. Otherwise the same object must stay
 * under the ray for timeMax seconds, and switching targets restarts the wait. Clearing check, or a
 * miss, resets the timer, isHit and hitObject.
 */
using UnityEngine;

public class RaycastCheck : MonoBehaviour
{
    #region raycast

    [SerializeField]
    private LayerMask layerMask;


    [HideInInspector]
    public GameObject hitObject;

    [HideInInspector]
    public bool check;

    [HideInInspector]
    public bool isHit;

    float timer = 0;

    #endregion

    /// <summary>
    /// 若開啟此功能，只要射線打到物件，就及時回傳並修改，而不須等待timeMax
    /// </summary>
    [SerializeField]
    bool immediate = true;
    /// <summary>
    /// 若開啟此功能，射線起始點會跟著使用者輸入而改變
    /// </summary>
    [SerializeField]
    bool rayUseInput = true;

    /// <summary>
    /// 等待打到東西後的最大偵測反應時間
    /// </summary>
    [SerializeField]
    float timeMax = 0.5f;

    public void SetHitTime(float value) {
        timeMax = value;
    }

    public void ResetHit() {
        isHit = false;
        timer = 0;
    }

    private void Update()
    {
        if (!check) {
            timer = 0;
            isHit = false;
            hitObject = null;
            return;
        }

        RaycastHit hit;
        Ray ray;

        if (rayUseInput) {
            // Takes the direction of the camera ray through the cursor but starts it at this
            // object, so the ray runs parallel to what the user points at.
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            ray.origin = transform.position;
        }
        else {
            // Uses world forward (+Z), not this object's forward.
            ray = new Ray(transform.position,Vector3.forward);
        }

        //偵測射線是否有打到物件
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask))
        {
            if (immediate) {
                isHit = true;
                hitObject = hit.collider.gameObject;
            }
            else {
                if (hitObject != hit.collider.gameObject)
                {
                    timer = 0;
                    isHit = false;
                    hitObject = hit.collider.gameObject;
                }
                else {
                    // For example, with timeMax at 0.5 and 60 fps, isHit turns true after roughly
                    // half a second, about 30 frames, on one object.
                    if (timer < timeMax)
                    {
                        timer += Time.deltaTime;
                    }
                    else {
                        isHit = true;
                    }
                }
            }
        }
        else {
            timer = 0;
            isHit = false;
            hitObject = null;
        }
    }
}
