/*
 * Wraps the Fabric audio library behind one shared object. Most calls look up the current
 * EventManager and post a named event with a play, stop, fade, sequence or mixer-preset action,
 * and they return quietly when no manager exists. CreateFabricObject sets up the manager from a
 * Resources prefab when none is found. The mute getters and setters only read and write two
 * PlayerPrefs integer flags.
 */
using UnityEngine;
using Fabric;

public class FabricAudio {
    /// <summary>
    /// Has no instance fields, so every call goes straight through to Fabric.
    /// </summary>
    public static FabricAudio Instance = new FabricAudio();

    /// <summary>
    /// Read on each access, so a manager created later is picked up without caching.
    /// </summary>
    private EventManager FE
    { get { return EventManager.Instance; } }

    const string m_MusicMuteKey = "MusicMute";
    const string m_SoundMuteKey = "SoundMute";
    const string m_FabricPath = "_FabricManager";

    public static void CreateFabricObject()
    {
        // Runs only when no active FabricManager is found, so a repeat call after a successful
        // load does nothing.
        if (UnityEngine.Object.FindObjectOfType<FabricManager>() == null)
        {
            var prefab = Resources.Load<GameObject>(m_FabricPath);
            if (prefab != null)
            {
                var load = GameObject.Instantiate(prefab);
                // Keeps the loaded manager alive across scene loads.
                GameObject.DontDestroyOnLoad(load);
            }

            //找出scene裡的所有GroupComponent並且執行Awake
            Fabric.GroupComponent[] fabricObjs = UnityEngine.Object.FindObjectsOfType(typeof(Fabric.GroupComponent)) as Fabric.GroupComponent[];

            for (int i = 0; i < fabricObjs.Length; i++)
            {
                // Top-level groups are skipped; only nested GroupComponent objects get Awake
                // called by hand.
                if (!fabricObjs[i].IsTopNode)
                {
                    fabricObjs[i].Awake();
                }
            }
        }
    }

    public bool GetMusicMute()
    {
        // Stored as 1 for muted; a missing key defaults to 0, so an unset preference reads as not
        // muted.
        int musicMute = PlayerPrefs.GetInt(m_MusicMuteKey, 0);
        return musicMute == 1;
    }

    public bool GetSoundMute()
    {
        int soundMute = PlayerPrefs.GetInt(m_SoundMuteKey, 0);
        return soundMute == 1;
    }

    public void SetMute(bool music, bool sound, bool save = true)
    {
        // With save false the method does nothing; it only persists the two flags.
        if (save)
        {
            PlayerPrefs.SetInt(m_MusicMuteKey, music ? 1 : 0);
            PlayerPrefs.SetInt(m_SoundMuteKey, sound ? 1 : 0);
        }
    }

    public void SetMusicMute(bool value)
    {
        PlayerPrefs.SetInt(m_MusicMuteKey, value ? 1 : 0);
    }

    public void SetSoundMute(bool value)
    {
        PlayerPrefs.SetInt(m_SoundMuteKey, value ? 1 : 0);
    }

    public void Play(string eventName)
    {
        if (FE == null) return;
        FE.PostEvent(eventName, EventAction.PlaySound);
    }

    public void Stop(string eventName)
    {
        if (FE == null) return;
        FE.PostEvent(eventName, EventAction.StopSound);
    }

    public void StopAll(float fadeOut = 0f)
    {
        FabricManager.Instance.Stop(fadeOut);
    }

	public void FadeIn(string eventName)
	{
		if (FE ==null) return;
		FE.PostEvent(eventName, EventAction.FadeIn);
	}

	public void FadeOut(string eventName)
	{
		if (FE ==null) return;
		FE.PostEvent(eventName, EventAction.FadeOut);
	}

    public void AdvanceSequence(string eventName)
    {
        if (FE ==null) return;
        FE.PostEvent(eventName, EventAction.AdvanceSequence);
    }

    public void AddPreset(string presetName)
    {
        if (FE ==null) return;
        // Presets all go through the single event named DynamicMixer, with the preset name passed
        // along.
        FE.PostEvent("DynamicMixer", EventAction.AddPreset, presetName, null);
    }

    public void RemovePreset(string presetName)
    {
        if (FE ==null) return;
        FE.PostEvent("DynamicMixer", EventAction.RemovePreset, presetName, null);
    }

    public void ResetDynamicMixer()
    {
        if (FE ==null) return;
        FE.PostEvent("DynamicMixer", EventAction.ResetDynamicMixer);
    }

    public void ReplacePreset(string newPreset, string oldPreset)
    {
        // Removes the old preset before adding the new one, then posts a mixer reset.
        RemovePreset(oldPreset);
        AddPreset(newPreset);
        ResetDynamicMixer();
    }

    public bool FindEvent(string eventName)
    {
        if (FE ==null) return false;
        return FE.FindEventNameIndexByName(eventName) != 0;
    }

    public void SetParameter(string eventName, string parameterName, float value)
    {
        if (FE ==null) return;
        FE.SetParameter(eventName, parameterName, value, null);
    }
}
