/*
 * The tap area that skips the speech-bubble movie in the office. While its colliders are on, a
 * tap on it ends the movie the way the movie's own end does: the movie texture stops and
 * PlayMovie's finish handler plays the bubble's Close state, whose end (BubbleState_Close) calls
 * PlayMovie.OnFinishedMovie and so AnimalBase.PlayMovieEnd, which hides and destroys this object.
 */
using System.Collections.Generic;
using UnityEngine;
using HedgehogTeam.EasyTouch;
using MMT;

public class SkipMovie : MonoBehaviour
{
	#region Instance
	static SkipMovie m_Instance;
	public static SkipMovie Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = FindObjectOfType<SkipMovie>();
			}

			return m_Instance;
		}
		set { m_Instance = value; }
	}
	#endregion

	/// <summary>
	/// Fingers whose touch started on the tap area.
	/// </summary>
	List<int> m_Fingers = new List<int>();

	/// <summary>
	/// Turns the tap area on; showArea also shows its renderers, false keeps it invisible (while the
	/// movie plays).
	/// </summary>
	public void ShowTapCollider(bool showArea)
	{
		SetCollider(true);
		SetRenderer(showArea);
	}

	public void HideTapCollider()
	{
		SetCollider(false);
		SetRenderer(false);
	}

	void SetCollider(bool enable)
	{
		Collider[] colliders = GetComponents<Collider>();
		for (int i = 0; i < colliders.Length; i++)
		{
			colliders[i].enabled = enable;
		}
	}

	void SetRenderer(bool enable)
	{
		Renderer[] renderers = GetComponentsInChildren<Renderer>(true);
		for (int i = 0; i < renderers.Length; i++)
		{
			renderers[i].enabled = enable;
		}
	}

	void Skip()
	{
		PlayMovie playMovie = FindObjectOfType<PlayMovie>();
		if (playMovie == null)
		{
			return;
		}

		// Taps once only.
		HideTapCollider();
		MobileMovieTexture movie = playMovie.GetComponent<MobileMovieTexture>();
		movie.Stop();
		playMovie.SendMessage("OnFinished", movie);
	}

	void On_TouchStart(Gesture gesture)
	{
		if (gesture.pickedObject == gameObject && !m_Fingers.Contains(gesture.fingerIndex))
		{
			m_Fingers.Add(gesture.fingerIndex);
		}
	}

	void On_TouchUp(Gesture gesture)
	{
		if (m_Fingers.Remove(gesture.fingerIndex))
		{
			Skip();
		}
	}

	#region Unity_Func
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
