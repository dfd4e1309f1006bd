/*
 * A pooled audio player for one sound effect at a time. Play binds the source to a channel's
 * volume, sets the clip and its base volume, starts playback, and starts a coroutine that returns
 * the object to the pool once playback ends. The effective volume is recomputed whenever the
 * global audio settings or the bound channel's volume change, so a clip already playing follows
 * slider changes.
 */
using FENRADEX.Core.Architecture.Pool;
using SL;
using System.Collections;
using UnityEngine;

public class CommonSoundFxAudioSource : GeneralPoolMember
{
    [SerializeField]
    private AudioSource audioSource;

    /// <summary>
    /// Current Volume for Current Play, ex: Volume for wood hit sound may be 0.5f...
    /// </summary>
    private float currentPlayVolume;

    /// <summary>
    /// The channel bound by the most recent Play; it stays null until Play has been called, and
    /// GetVolume then uses a scale of 1.
    /// </summary>
    SoundFxChannelsManager.ChannelVolume channelVolume;

    public void OnEnable()
    {
        SoundManager.OnAudioSettingChange += SoundManager_OnSoundSettingChange;
    }

    public void OnDisable()
    {
        if (channelVolume != null)
        {
            channelVolume.OnValueChanged -= ChannelVolume_OnValueChanged;
        }

        SoundManager.OnAudioSettingChange -= SoundManager_OnSoundSettingChange;
    }

    void SoundManager_OnSoundSettingChange()
    {
        this.audioSource.volume = GetVolume();
    }

    public void Play(AudioClip audioClip, float volume, SoundFxChannel soundFxChannel)
    {
        // A pooled instance is reused, so the handler is detached from the previous channel first;
        // otherwise it would also follow the old channel's volume changes.
        if (channelVolume != null)
        {
            channelVolume.OnValueChanged -= ChannelVolume_OnValueChanged;
        }

        channelVolume = SoundFxChannelsManager.GetChannelVolume(soundFxChannel);
        channelVolume.OnValueChanged += ChannelVolume_OnValueChanged;

        currentPlayVolume = volume;
        audioSource.clip = audioClip;
        audioSource.volume = GetVolume();

        audioSource.Play();

        // Playback has already started, so isPlaying is true on the coroutine's first check.
        StartCoroutine(this.GotoPool());
    }

    void ChannelVolume_OnValueChanged()
    {
        this.audioSource.volume = GetVolume();
    }

    IEnumerator GotoPool()
    {
        while (audioSource.isPlaying)
        {
            yield return null;
        }

        this.TryReturnToPool();
    }

    private float GetVolume()
    {
        // Multiplies four factors, for example 0.5 clip volume × 0.8 effect volume × 1.0 effect
        // scale × 0.5 channel scale = 0.2.
        return currentPlayVolume * SoundManager.EffectVolume * SoundManager.EffectVolumeScale * (channelVolume == null ? 1.0f : channelVolume.VolumeScale);

    }
}
