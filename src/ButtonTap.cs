/*
 * The tap handler of the tool tray's button. A tap is a touch that starts on this object and is
 * lifted while still over it; while canHit is set it does the button's action
 * (ToolSelector.TapButton). AnimalState_WaveGoodbye clears canHit.
 */
using System.Collections.Generic;
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class ButtonTap : MonoBehaviour
{
	public bool canHit = true;

	/// <summary>
	/// Fingers whose touch started on this object.
	/// </summary>
	List<int> m_Fingers = new List<int>();

	void On_TouchStart(Gesture gesture)
	{
		if (gesture.pickedObject == gameObject && !m_Fingers.Contains(gesture.fingerIndex))
		{
			m_Fingers.Add(gesture.fingerIndex);
		}
	}

	void On_TouchUp(Gesture gesture)
	{
		if (!m_Fingers.Remove(gesture.fingerIndex))
		{
			return;
		}

		if (canHit && gesture.GetCurrentPickedObject(false) == gameObject)
		{
			ToolSelector.Instance.TapButton();
		}
	}

	void OnEnable()
	{
		EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchUp += On_TouchUp;
	}

	void OnDisable()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchUp -= On_TouchUp;
		m_Fingers.Clear();
	}
}
