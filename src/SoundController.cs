using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the game's clips by name: one-shots and loops raised through AceEvents. Keeps the sound
/// on/off setting in PlayerPrefs and shows the button that matches it.
/// </summary>
public class SoundController : MonoBehaviour
{
    public static SoundController Instance;
    public AudioClip[] clips;
    GameObject soundOnButton, soundOffButton;
    readonly Dictionary<string, AudioSource> sources = new Dictionary<string, AudioSource>();

    bool SoundOn
    {
        get { return PlayerPrefs.GetInt("SoundOn", 1) == 1; }
    }

    void Awake()
    {
        Instance = this;
        foreach (AudioClip clip in clips)
        {
            AudioSource source = gameObject.AddComponent<AudioSource>();
            source.clip = clip;
            sources[clip.name] = source;
        }
        ApplySetting();
    }

    void OnEnable()
    {
        AceEvents.PlaySingleShotClip += playSingleShotSoundFromName;
        AceEvents.PlayLoopSound += PlayLoopSound;
        AceEvents.StopLoopSound += StopLoopSound;
    }

    void OnDisable()
    {
        AceEvents.PlaySingleShotClip -= playSingleShotSoundFromName;
        AceEvents.PlayLoopSound -= PlayLoopSound;
        AceEvents.StopLoopSound -= StopLoopSound;
    }

    public void playSingleShotSoundFromName(object obj, System.EventArgs args)
    {
        AudioSource source;
        if (sources.TryGetValue(obj.ToString(), out source))
            source.PlayOneShot(source.clip);
    }

    void PlayLoopSound(object obj, System.EventArgs args)
    {
        AudioSource source;
        if (sources.TryGetValue(obj.ToString(), out source) && !source.isPlaying)
        {
            source.loop = true;
            source.Play();
        }
    }

    void StopLoopSound(object obj, System.EventArgs args)
    {
        AudioSource source;
        if (sources.TryGetValue(obj.ToString(), out source))
            source.Stop();
    }

    public void RegisterSoundOnButton(GameObject button)
    {
        soundOnButton = button;
        ApplySetting();
    }

    public void RegisterSoundOffButton(GameObject button)
    {
        soundOffButton = button;
        ApplySetting();
    }

    /// <summary>
    /// Called by the sound buttons' click: switches sound on or off and saves the setting.
    /// </summary>
    public void ToggleSound()
    {
        PlayerPrefs.SetInt("SoundOn", SoundOn ? 0 : 1);
        ApplySetting();
    }

    void ApplySetting()
    {
        foreach (AudioSource source in sources.Values)
            source.mute = !SoundOn;
        if (soundOnButton != null)
            soundOnButton.SetActive(SoundOn);
        if (soundOffButton != null)
            soundOffButton.SetActive(!SoundOn);
    }
}
