/*
 * Keeps two scene-wide flags, InWardrobe and InXRay, behind a lazily found singleton. HintListener
 * reads them to choose which hint area applies.
 */
using UnityEngine;

public class AnimalManager : MonoBehaviour
{
    private static AnimalManager m_Instance;
    public static AnimalManager Instance
    {
        get
        {
            // Falls back to a scene search when Awake has not run yet, or after OnDestroy cleared
            // the reference.
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<AnimalManager>();
            }

            return m_Instance;
        }
        set { m_Instance = value; }
    }
    #region 基本動物狀態
    public bool InWardrobe { get; set; }
    public bool InXRay { get; set; }
    #endregion

    #region UNITY_FUNCTION



    void OnDestroy()
    {
        Instance = null;
    }

    void Awake()
    {
        Instance = this;
    }

    #endregion
}
