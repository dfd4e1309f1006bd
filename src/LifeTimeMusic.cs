/*
 * Plays a background track that survives scene loads and cross-fades it against temporary clips.
 * PlayTemporaryMusic queues a ScaledAudioClip. The first queued clip starts a coroutine that plays
 * every queued clip and fades the main track from full to silent while the clips rise. It then
 * waits until none is playing or StopTemporaryMusic is called, fades back, and stops and clears
 * the list. Both sides' volumes are recomputed from MaxVolume, the SoundManager music settings and
 * the shared volumeScale. The track's clip follows SoundManager.MusicId.
 */
using System.Collections;
using System.Collections.Generic;
using SL;
using UnityEngine;

public class LifeTimeMusic : MonoBehaviour
{
    [SerializeField] private bool setVolumeEveryFrame;

    [SerializeField] [Range(0, 1)] private float maxVolume = 1;

    [Space] [SerializeField] [Range(0.1f, 2f)] private float startTransitionTime = 0.5f;

    [SerializeField] [Range(0.1f, 2f)] private float finishTransitionTime = 0.5f;

    private AudioSource audioSource;

    /// <summary>
    /// Fade factor for the main track, where 1 is full and 0 is silent; temporary clips get the
    /// complement, 1 - volumeScale.
    /// </summary>
    private float volumeScale = 1;
    /// <summary>
    /// The last scale given to temporary clips, so a clip added mid-playback joins at the current
    /// fade level.
    /// </summary>
    private float temporaryVolumeScale = 1;
    private List<ScaledAudioClip> temporaryMusic = new List<ScaledAudioClip>();

    /// <summary>
    /// True while PlayTemporaryMusicCoroutine runs; it decides whether a new clip joins that run or
    /// starts a new one.
    /// </summary>
    private bool isPlayingTemporaryMusic;
    private bool forceStopTemporaryMusic;

    public static LifeTimeMusic Instance { get; set; }

    public float MaxVolume
    {
        get => maxVolume;
        // Pushes the new maximum to the main source and to every temporary clip at once.
        set
        {
            maxVolume = value;
            SetAllPlayingAudioSourcesVolume();
        }
    }

    public void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            audioSource = GetComponent<AudioSource>();
            SetAllPlayingAudioSourcesVolume();

            SoundManager.OnAudioSettingChange += SoundManager_OnAudioSettingChange;
            SoundManager.OnMusicIdChanged += SoundManager_OnMusicIdChanged;

            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    private void SoundManager_OnMusicIdChanged()
    {
        UpdateAudioClip();
    }

    /// <summary>
    /// Returns to the plain track: it stops and drops any temporary clips, restarts the main source
    /// and restores full volume scale.
    /// </summary>
    public void OnEnable()
    {
        ClearTemporaryMusic();

        audioSource.Play();
        volumeScale = 1;
        SetAllPlayingAudioSourcesVolume();
    }

    public void Start()
    {
        UpdateAudioClip();
    }

    public void Update()
    {
        if (setVolumeEveryFrame)
            SetAllPlayingAudioSourcesVolume();
    }

    public void StopTemporaryMusic()
    {
        forceStopTemporaryMusic = true;
    }

    public void PlayTemporaryMusic(ScaledAudioClip scaledAudioClip)
    {
        temporaryMusic.Add(scaledAudioClip);

        if (isPlayingTemporaryMusic)
        {
            scaledAudioClip.SetVolumeScale(temporaryVolumeScale);
            scaledAudioClip.Play();
        }
        else
        {
            StartCoroutine(PlayTemporaryMusicCoroutine());
        }
    }

    private IEnumerator PlayTemporaryMusicCoroutine()
    {
        isPlayingTemporaryMusic = true;
        forceStopTemporaryMusic = false;

        PlayAllTemporaryMusic();

        // The fade-in, with inverse false, lowers volumeScale as progress grows.
        yield return StartCoroutine(TELRANOR.CoroutineHelper.DoFor(p => Transit(p, false), startTransitionTime, false));

        // The loop ends when every temporary clip has stopped, or when StopTemporaryMusic is
        // called. An empty list ends it at once.
        while (IsAnyTemporaryMusicPlaying())
        {
            if (forceStopTemporaryMusic)
                break;

            yield return null;
        }

        // The fade-out, with inverse true, raises volumeScale back toward 1 while the temporary
        // clips fall.
        yield return StartCoroutine(TELRANOR.CoroutineHelper.DoFor(p => Transit(p, true), finishTransitionTime, false));

        ClearTemporaryMusic();
    }

    private void ClearTemporaryMusic()
    {
        StopAllTemporaryMusic();
        temporaryMusic.Clear();

        isPlayingTemporaryMusic = false;
    }

    private void Transit(float progress, bool inverse)
    {
        // Worked example: progress 0.25 with inverse false gives volumeScale 0.75. With both music
        // settings at 1, the temporary clips then get 0.25.
        volumeScale = inverse ? progress : 1 - progress;

        // The temporary scale leaves out MaxVolume; each ScaledAudioClip applies its own maxVolume
        // instead.
        temporaryVolumeScale = GetTemporaryMusicVolumeScale();
        SetAllPlayingAudioSourcesVolume();
        SetVolumeScaleAllTemporaryMusic(temporaryVolumeScale);
    }

    private void SoundManager_OnAudioSettingChange()
    {
        SetAllPlayingAudioSourcesVolume();
    }

    private float GetVolume()
    {
        // Worked example: MaxVolume 0.8, MusicVolume 0.5, MusicVolumeScale 1 and volumeScale 0.5
        // give 0.2.
        return MaxVolume * SoundManager.MusicVolume * SoundManager.MusicVolumeScale * volumeScale;
    }

    private float GetTemporaryMusicVolumeScale()
    {
        return (1 - volumeScale) * SoundManager.MusicVolume * SoundManager.MusicVolumeScale;
    }

    private void PlayAllTemporaryMusic()
    {
        foreach (var scaledClip in temporaryMusic)
            scaledClip.Play();
    }

    private void StopAllTemporaryMusic()
    {
        foreach (var scaledClip in temporaryMusic)
            scaledClip.Stop();
    }

    private void SetVolumeScaleAllTemporaryMusic(float volume)
    {
        foreach (var scaledClip in temporaryMusic)
            scaledClip.SetVolumeScale(volume);
    }

    private bool IsAnyTemporaryMusicPlaying()
    {
        foreach (var scaledClip in temporaryMusic)
            if (scaledClip.IsPlaying)
                return true;

        return false;
    }

    private void SetAllPlayingAudioSourcesVolume()
    {
        audioSource.volume = GetVolume();

        foreach (var scaledClip in temporaryMusic)
            scaledClip.SetVolumeScale(GetTemporaryMusicVolumeScale());
    }

    private void UpdateAudioClip()
    {
        // The clip comes from the collection entry at index SoundManager.MusicId. Play is called
        // again only if the source was playing, so a running track carries on with the new clip
        // and a stopped one stays stopped.
        var clip = Entry.Instance.musicCollection.musics[SoundManager.MusicId].audioClip;
        var isPlaying = audioSource.isPlaying;
        audioSource.clip = clip;

        if (isPlaying)
            audioSource.Play();
    }
}
