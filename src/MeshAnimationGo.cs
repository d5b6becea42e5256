/*
 * Shows one GameObject at a time out of meshsGo, either stepping forward with NextMesh or choosing
 * by a 0 to 1 fraction with MeshAt. Earlier objects stay visible unless hideOldMesh is set, and
 * later ones are hidden. Awake shows only the first.
 */
using System;
using UnityEngine;

public class MeshAnimationGo : MonoBehaviour
{
    [SerializeField]
    GameObject[] meshsGo;

    [SerializeField]
    bool hideOldMesh = true;
    int m_MeshIndex;
    int m_MeshLength;

    public int MeshIndex
    {
        get
        {
            return m_MeshIndex;
        }
    }

    public void NextMesh()
    {
        // Past the end the index keeps growing but the display does not change, and LastMesh stays
        // true from then on.
        m_MeshIndex++;

        if (m_MeshIndex >= m_MeshLength)
        {
            return;
        }

        for (int i = 0; i < m_MeshIndex; i++)
        {
            SetActive(meshsGo[i], !hideOldMesh);
        }

        SetActive(meshsGo[m_MeshIndex], true);

        for (int i = m_MeshIndex + 1; i < m_MeshLength; i++)
        {
            SetActive(meshsGo[i], false);
        }
    }

    public bool LastMesh()
    {
        return m_MeshIndex >= m_MeshLength - 1;
    }

    public void MeshAt(float per)
    {
        if (meshsGo == null || m_MeshLength == 0)
            return;
        // A fraction of exactly 0 leaves the current display untouched.
        if (per.CompareTo(0f) == 0)
        {
            return;
        }

        // Lerps over length+1 slots and then clamps the result. With 4 meshes, 0.5 gives 2.5 and
        // index 2; 0.9 gives 4.5, which becomes index 4 and is clamped to 3. Unless per is exactly
        // 1, the block below then shows index 2 instead.
        m_MeshIndex = Mathf.Clamp((int)Mathf.Lerp(0, m_MeshLength + 1, per), 0, m_MeshLength - 1);

        if (m_MeshIndex >= m_MeshLength)
        {
            return;
        }

        for (int i = 0; i < m_MeshIndex; i++)
        {
            SetActive(meshsGo[i], !hideOldMesh);
        }

        SetActive(meshsGo[m_MeshIndex], true);

        for (int i = m_MeshIndex + 1; i < m_MeshLength; i++)
        {
            SetActive(meshsGo[i], false);
        }

        // Below 1 the last mesh is hidden and the one before it, if any, is shown, so the final mesh
        // appears only at exactly 1.
        if (per.CompareTo(1f) != 0 && m_MeshIndex == m_MeshLength - 1)
        {
            SetActive(meshsGo[m_MeshLength - 1], false);
            if (hideOldMesh && m_MeshIndex > 0)
            {
                SetActive(meshsGo[m_MeshIndex - 1], true);
            }
        }
    }

    void SetActive(GameObject go, bool value)
    {
        if (go != null)
        {
            go.SetActive(value);
        }
    }

    void Awake()
    {
        // meshsGo must hold at least one element, since index 0 is shown without a check.
        m_MeshLength = meshsGo.Length;

        SetActive(meshsGo[0], true);

        for (int i = 1; i < m_MeshLength; i++)
        {
            SetActive(meshsGo[i], false);
        }
    }
}
