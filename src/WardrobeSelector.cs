/*
 * The wardrobe's scroll area: its colliders are the area a finger drags to scroll the boards
 * (WardrobeSwipeControl; SelectorTriggerMgr switches them with the tools). It holds the limits
 * BoardNewPos keeps every board's height inside, and the step it moves a board back by each frame.
 */
using UnityEngine;

public class WardrobeSelector : MonoBehaviour
{
	#region Instance
	static WardrobeSelector m_Instance;
	public static WardrobeSelector Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = FindObjectOfType<WardrobeSelector>();
			}

			return m_Instance;
		}
		set { m_Instance = value; }
	}
	#endregion

	/// <summary>
	/// World heights; a board's y is kept between the down and the up limit.
	/// </summary>
	[SerializeField]
	float m_BoardUpLimit;
	[SerializeField]
	float m_BoardDownLimit;
	[SerializeField]
	float m_BoardMoveStep;

	public float BoardUpLimit { get { return m_BoardUpLimit; } }
	public float BoardDownLimit { get { return m_BoardDownLimit; } }
	public float BoardMoveStep { get { return m_BoardMoveStep; } }

	#region Unity_Func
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
