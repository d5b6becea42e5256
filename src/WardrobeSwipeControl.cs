/*
 * Scrolls the wardrobe's boards (the objects with BoardNewPos, which keeps each inside the
 * WardrobeSelector limits). Slide moves one board up or down with the finger: the board holding
 * the dragged object, or for a drag on the scroll area the board nearest the finger on screen.
 * Drags come from TreatTool (a vertical drag that starts on a wardrobe tool) and from the scroll
 * area itself, which sets isHit at touch start; picking a tool clears isHit. AutoScroll, once the
 * wardrobe has opened, lets every board glide and slow to a stop; a drag stops the glide.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class WardrobeSwipeControl : MonoBehaviour
{
	#region Instance
	static WardrobeSwipeControl m_Instance;
	public static WardrobeSwipeControl Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = FindObjectOfType<WardrobeSwipeControl>();
			}

			return m_Instance;
		}
		set { m_Instance = value; }
	}
	#endregion

	/// <summary>
	/// True while a touch that started on the scroll area drags the boards.
	/// </summary>
	[HideInInspector]
	public bool isHit;

	/// <summary>
	/// Starting speed of the glide in world units per second (the sign gives up or down), and the
	/// seconds it takes to slow to a stop.
	/// </summary>
	[SerializeField]
	float m_AutoScrollSpeed = 1f;
	[SerializeField]
	float m_AutoScrollTime = 1f;

	Transform[] m_Boards;
	float m_AutoScrollTimer;

	public void Slide(Gesture gesture)
	{
		m_AutoScrollTimer = 0;
		Transform board = GetBoard(gesture);
		if (board == null)
		{
			return;
		}

		// The finger's move this frame, taken at the board's depth; only its height moves the
		// board.
		Camera camera = Camera.main;
		float depth = camera.WorldToScreenPoint(board.position).z;
		Vector3 now = camera.ScreenToWorldPoint(new Vector3(gesture.position.x, gesture.position.y, depth));
		Vector3 before = camera.ScreenToWorldPoint(new Vector3(gesture.position.x - gesture.deltaPosition.x, gesture.position.y - gesture.deltaPosition.y, depth));
		board.position += Vector3.up * (now.y - before.y);
	}

	public void AutoScroll()
	{
		m_AutoScrollTimer = m_AutoScrollTime;
	}

	Transform GetBoard(Gesture gesture)
	{
		if (gesture.pickedObject != null)
		{
			BoardNewPos board = gesture.pickedObject.GetComponentInParent<BoardNewPos>();
			if (board != null)
			{
				return board.transform;
			}
		}

		Transform nearest = null;
		float distance = float.MaxValue;
		for (int i = 0; i < m_Boards.Length; i++)
		{
			float d = Mathf.Abs(Camera.main.WorldToScreenPoint(m_Boards[i].position).x - gesture.position.x);
			if (d < distance)
			{
				nearest = m_Boards[i];
				distance = d;
			}
		}

		return nearest;
	}

	void On_TouchStart(Gesture gesture)
	{
		if (WardrobeSelector.Instance != null && gesture.pickedObject == WardrobeSelector.Instance.gameObject)
		{
			isHit = true;
		}
	}

	void On_TouchDown(Gesture gesture)
	{
		if (isHit)
		{
			Slide(gesture);
		}
	}

	void On_TouchUp(Gesture gesture)
	{
		isHit = false;
	}

	#region Unity_Func
	void OnEnable()
	{
		EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchDown += On_TouchDown;
		EasyTouch.On_TouchUp += On_TouchUp;
	}

	void OnDisable()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchDown -= On_TouchDown;
		EasyTouch.On_TouchUp -= On_TouchUp;
		isHit = false;
	}

	void OnDestroy()
	{
		Instance = null;
	}

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		BoardNewPos[] boards = FindObjectsOfType<BoardNewPos>();
		m_Boards = new Transform[boards.Length];
		for (int i = 0; i < boards.Length; i++)
		{
			m_Boards[i] = boards[i].transform;
		}
	}

	void Update()
	{
		if (m_AutoScrollTimer <= 0)
		{
			return;
		}

		// The speed falls evenly to zero over the glide.
		float speed = m_AutoScrollSpeed * m_AutoScrollTimer / m_AutoScrollTime;
		m_AutoScrollTimer -= Time.deltaTime;
		for (int i = 0; i < m_Boards.Length; i++)
		{
			m_Boards[i].position += Vector3.up * speed * Time.deltaTime;
		}
	}
	#endregion
}
