/*
 * Plays clinic sound cues through FabricAudio and moves a Unity AudioMixer between two bubble
 * snapshots. The static Instance is set in Awake, found in the scene if still empty, and cleared
 * on destroy. PlayBubble and StopBubble work as a pair, and disabling the object stops the bubble
 * and the X-ray down event.
 */
using UnityEngine;
using UnityEngine.Audio;

public class OfficeAudioManager : MonoBehaviour 
{
	static OfficeAudioManager m_Instance;
	public static OfficeAudioManager Instance
	{
		get
		{
			// Falls back to a scene search when Awake has not run yet or the instance was cleared.
			if (m_Instance == null)
			{
				m_Instance = FindObjectOfType<OfficeAudioManager>();
			}

			return m_Instance;
		}

		set
		{
			m_Instance = value;
		}
	}

	public AudioMixer audioMixer;
	/// <summary>
	/// Fabric event name, set in the Inspector, that is posted along with the generic bubble sound.
	/// </summary>
	public string bubbleName;
	// Use this for initialization
	void Awake()
	{
		Instance = this;
	}

	public void PlayBubble()
	{
		FabricAudio.Instance.Play("bubble/appears");
		FabricAudio.Instance.Play(bubbleName);

		AudioMixerSnapshot[] snapshot = new AudioMixerSnapshot[]{audioMixer.FindSnapshot("bubbleOff"), audioMixer.FindSnapshot("bubbleOn")};
		// Full weight on bubbleOn and none on bubbleOff, blended over 0.1 seconds.
		float[] weights = new float[]{0f, 1f};

		audioMixer.TransitionToSnapshots(snapshot, weights, 0.1f);
	}

	public void StopBubble(bool playDisappear)
	{
		FabricAudio.Instance.Stop("bubble/appears");
		FabricAudio.Instance.Stop(bubbleName);

        if (playDisappear) FabricAudio.Instance.Play("bubble/disappears");

		AudioMixerSnapshot[] snapshot = new AudioMixerSnapshot[]{audioMixer.FindSnapshot("bubbleOff"), audioMixer.FindSnapshot("bubbleOn")};
		// The reverse of PlayBubble: full weight goes back to bubbleOff.
		float[] weights = new float[]{1f, 0f};
		
		audioMixer.TransitionToSnapshots(snapshot, weights, 0.1f);	
	}

	public void PlayButtonGlow()
	{
		FabricAudio.Instance.Play("xray/blimp");
	}

	public void StopButtonGlow()
	{
		FabricAudio.Instance.Stop("xray/blimp");	
	}

	public void OpenWardrobe()
	{
		// The ExtraButton type chooses the wardrobe door sound for clothes and the drawer sound
		// for anything else.
		if (ToolSelector.Instance.ExtraButton == ToolSelector.ButtonType.Clothes)
		{
			FabricAudio.Instance.Play("waredrobe/open");
		}
		else
		{
			FabricAudio.Instance.Play("waredrobe/drawerOpen");
		}
	}

	public void CloseWardrobe()
	{
		if (ToolSelector.Instance.ExtraButton == ToolSelector.ButtonType.Clothes)
		{
			FabricAudio.Instance.Play("waredrobe/close");
		}
		else
		{
			FabricAudio.Instance.Play("waredrobe/drawerClose");
		}
	}

	public void XRayBoneMatch()
	{
		FabricAudio.Instance.Play("xray/puzzle");
	}

	public void XRayItemTap()
	{
		FabricAudio.Instance.Play("xray/icecreamPlop");
	}

	public void XRayDown(bool play = true)
	{
		// The flag chooses between playing and stopping the same event, so one method serves both.
		if (play)
			FabricAudio.Instance.Play("xray/down");
		else
			FabricAudio.Instance.Stop("xray/down");
	}

	public void XRayUp(bool play = true)
	{
		if (play)
			FabricAudio.Instance.Play("xray/up");
		else
			FabricAudio.Instance.Stop("xray/up");
	}

	public void XRayGreenLight(bool play = true)
	{
		if (play)
			FabricAudio.Instance.Play("xray/greenLight");
		else
			FabricAudio.Instance.Stop("xray/greenLight");
	}

	public void XRayRedLight(bool play = true)
	{
		if (play)
			FabricAudio.Instance.Play("xray/redLight");
		else
			FabricAudio.Instance.Stop("xray/redLight");
	}

	public void XRayWellDone(bool play = true)
	{
		if (play)
			FabricAudio.Instance.Play("xray/wellDone");
		else
			FabricAudio.Instance.Stop("xray/wellDone");
	}
	void OnDisable()
	{
		// Stops the bubble without its disappear sound and stops the X-ray down event, so neither
		// keeps sounding after this object is disabled.
		StopBubble(false);
		XRayDown(false);
	}

	void OnDestroy()
	{
		audioMixer = null;
		Instance = null;
	}
}
