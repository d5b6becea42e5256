/*
 * Keeps a board within WardrobeSelector's vertical limits. After other movement each frame, it
 * shifts the board back one BoardMoveStep when its y is above BoardUpLimit or below
 * BoardDownLimit.
 */
using UnityEngine;

public class BoardNewPos : MonoBehaviour
{
    private Transform m_Transform;
    private Vector3 m_NewPosition;

    // Use this for initialization
    void Start()
    {
        m_Transform = transform;
        m_NewPosition = new Vector3(m_Transform.position.x,
            m_Transform.position.y, m_Transform.position.z);
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (m_Transform.position.y > WardrobeSelector.Instance.BoardUpLimit)
        {
            // The correction moves one step per frame, so a board far outside the range returns
            // over several frames. x and z are reset to the values recorded in Start.
            m_NewPosition.y = m_Transform.position.y - WardrobeSelector.Instance.BoardMoveStep;
            m_Transform.position = m_NewPosition;
        }
        else if (m_Transform.position.y < WardrobeSelector.Instance.BoardDownLimit)
        {
            m_NewPosition.y = m_Transform.position.y + WardrobeSelector.Instance.BoardMoveStep;
            m_Transform.position = m_NewPosition;
        }
    }
}
