/*
 * Wraps one AudioSource as a temporary track. Play starts it and sets its position to startTime,
 * and the volume is the given scale times this clip's own maxVolume.
 */
using UnityEngine;

public class ScaledAudioClip : MonoBehaviour
{
    [SerializeField] private AudioSource audioSource;

    [SerializeField] [Range(0, 1)] private float maxVolume = 1;

    [SerializeField] private float startTime;

    public bool IsPlaying => audioSource.isPlaying;

    public void Play()
    {
        audioSource.Play();
        audioSource.time = startTime;
    }

    public void Stop()
    {
        audioSource.Stop();
    }

    public void SetVolumeScale(float volumeScale)
    {
        // Worked example: a scale of 0.5 with maxVolume 0.6 gives volume 0.3.
        audioSource.volume = volumeScale * maxVolume;
    }
}
