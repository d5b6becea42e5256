/*
 * Slides the object from its current local position back to its parent's origin over a short fixed
 * time. When it arrives, it tells the TreatTool on the same object that the return has finished.
 * StartBack begins the move, and calling it again mid-flight restarts it from wherever the object
 * is.
 */
using System.Collections;
using UnityEngine;

public class ToolFly : MonoBehaviour
{
    private float m_FlyTimer;
    private Vector3 m_OriginPos;
    private TreatTool m_TreatTool;

    private float m_FlyTimeMax = 0.2f;

    public void StartBack()
    {
        m_FlyTimer = 0;
        m_OriginPos = transform.localPosition;

        // Stopping by name works here because the coroutine is also started by name, and it keeps
        // only one return running at a time.
        StopCoroutine("Flying");
        StartCoroutine("Flying");
    }

    private void FollowPathEnd()
    {
        // The component is fetched again in case the return ends before Start has cached it.
        if (m_TreatTool == null)
        {
            m_TreatTool = GetComponent<TreatTool>();
        }

        if (m_TreatTool != null)
        {
            m_TreatTool.ToolBackOriginPosComplete();
        }
    }

    private IEnumerator Flying()
    {
        while (true)
        {
            m_FlyTimer += Time.deltaTime;
            // Lerp clamps its factor to 1. With the 0.2 s limit the tool is halfway at 0.1 s and
            // lands exactly on zero on the final frame.
            transform.localPosition = Vector3.Lerp(m_OriginPos, Vector3.zero, m_FlyTimer / m_FlyTimeMax);

            if (m_FlyTimer > m_FlyTimeMax)
            {
                FollowPathEnd();
                break;
            }

            yield return null;
        }

        yield return null;
    }

    private void Start()
    {
        m_TreatTool = GetComponent<TreatTool>();
    }
}
