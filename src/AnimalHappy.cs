/*
 * Holds a one-time happy flag for the treated animal. ToHappy does nothing until every treatment
 * tool is removed; it then sets the flag and opens the wardrobe glasses button, and any later call
 * returns early.
 */
using UnityEngine;

public class AnimalHappy : MonoBehaviour {

	private	static	AnimalHappy	m_Instance						=	null;
    public static AnimalHappy Instance
    {
        get
        {
            if (m_Instance == null)	m_Instance = FindObjectOfType<AnimalHappy>();
            return m_Instance;
        }
        set
        {
            m_Instance = value;
        }
    }

    public bool AlreadyHappy { get; set; }

    public void ToHappy()
    {
        if (!AnimalBase.Instance.CompleteTreatTool() || AlreadyHappy)
            return ;

        AlreadyHappy    =   true;

        ToolSelector.Instance.OpenWardrobeGlassesButton();
    }

    void OnDestroy()
    {
        Instance = null;
    }

    void Awake()
    {
		Instance	=	this;
    }
}
