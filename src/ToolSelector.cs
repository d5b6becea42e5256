/*
 * The office's tool tray. PlayDown plays its Animator's "Down" state; the exit of that state
 * (ToolSelectorState_Down) opens the X-ray button, lets tools be picked and raises
 * EventToolSelectorDownComplete. The tray has one button (the ButtonTap in its children): it is
 * the X-ray button while the patient needs the X-ray, and after the cure the wardrobe or glasses
 * button (ExtraButton), chosen by the patient's farewell tools. A tap on it lowers the X-ray
 * machine or opens the wardrobe or the glasses drawer through WardrobeTask. A closed button is
 * hidden.
 */
using UnityEngine;

public class ToolSelector : MonoBehaviour
{
	#region Instance
	static ToolSelector m_Instance;
	public static ToolSelector Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = FindObjectOfType<ToolSelector>();
			}

			return m_Instance;
		}
		set { m_Instance = value; }
	}
	#endregion

	public enum ButtonType
	{
		None,
		XRay,
		Clothes,
		Glasses,
	}

	/// <summary>
	/// Raised by ToolSelectorState_Down once the tray is down.
	/// </summary>
	public static System.Action EventToolSelectorDownComplete;

	/// <summary>
	/// TreatTool.PickUpTool refuses every pick while this is false.
	/// </summary>
	public bool CanPickTool { get; set; }

	/// <summary>
	/// Set once the Down state has been left.
	/// </summary>
	public bool AlreadyDown { get; set; }

	/// <summary>
	/// Which extra button OpenWardrobeGlassesButton opened: Clothes or Glasses, None before.
	/// </summary>
	public ButtonType ExtraButton { get; private set; }

	/// <summary>
	/// The wardrobe's Animator (hats, scarves, socks).
	/// </summary>
	[SerializeField]
	Animator m_Wardrobe;

	/// <summary>
	/// The glasses drawer's Animator.
	/// </summary>
	[SerializeField]
	Animator m_GlassesDrawer;

	Animator m_Animator;
	ButtonTap m_Button;

	/// <summary>
	/// What a tap on the button does now; None while it is closed.
	/// </summary>
	ButtonType m_ButtonAction = ButtonType.None;

	public void PlayDown()
	{
		m_Animator.Play("Down");
	}

	/// <summary>
	/// Opens the button as the X-ray button, only for a patient whose treatment holds the X-ray.
	/// </summary>
	public void OpenXRayButton()
	{
		if (AnimalBase.Instance.CompareToTreatTool(ToolType.XRay))
		{
			OpenButton(ButtonType.XRay);
		}
	}

	/// <summary>
	/// Opens the button as the glasses drawer's when the patient's farewell tools hold glasses, as
	/// the wardrobe's when they hold a hat, scarf or sock; otherwise nothing opens.
	/// </summary>
	public void OpenWardrobeGlassesButton()
	{
		AnimalBase animal = AnimalBase.Instance;
		if (animal.CompareToByebyeTool(ToolType.Glasses))
		{
			ExtraButton = ButtonType.Glasses;
		}
		else if (animal.CompareToByebyeTool(ToolType.Hat) || animal.CompareToByebyeTool(ToolType.Scarf) || animal.CompareToByebyeTool(ToolType.Sock))
		{
			ExtraButton = ButtonType.Clothes;
		}
		else
		{
			return;
		}

		OpenButton(ExtraButton);
	}

	/// <summary>
	/// The button stays as it is but cannot be tapped (while the X-ray or the wardrobe is open).
	/// </summary>
	public void CloseButtonCollider()
	{
		SetButtonCollider(false);
	}

	public void OpenButtonCollider()
	{
		SetButtonCollider(true);
	}

	/// <summary>
	/// Ends the button's current job; with hide the button is also hidden.
	/// </summary>
	public void CloseButton(bool hide)
	{
		m_ButtonAction = ButtonType.None;
		SetButtonCollider(false);
		if (hide)
		{
			m_Button.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Called by the button's ButtonTap on a tap.
	/// </summary>
	public void TapButton()
	{
		switch (m_ButtonAction)
		{
			case ButtonType.XRay:
				XRayTask.Instance.ActionDown();
				break;
			case ButtonType.Clothes:
				WardrobeTask.Instance.Show(m_Wardrobe);
				break;
			case ButtonType.Glasses:
				WardrobeTask.Instance.Show(m_GlassesDrawer);
				break;
		}
	}

	void OpenButton(ButtonType type)
	{
		m_ButtonAction = type;
		m_Button.gameObject.SetActive(true);
		SetButtonCollider(true);
	}

	void SetButtonCollider(bool enable)
	{
		Collider[] colliders = m_Button.GetComponents<Collider>();
		for (int i = 0; i < colliders.Length; i++)
		{
			colliders[i].enabled = enable;
		}
	}

	#region Unity_Func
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
		m_Animator = GetComponent<Animator>();
		// The button may start hidden, so inactive children are searched too.
		m_Button = GetComponentInChildren<ButtonTap>(true);
		// The button stays hidden until the tray is down or the patient is cured.
		CloseButton(true);
	}
	#endregion
}
