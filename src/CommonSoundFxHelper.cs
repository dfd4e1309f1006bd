/*
 * Inspector-driven trigger that plays either one fixed clip or a random clip from a list through
 * the shared CommonSoundFxPlayer, with a set volume and channel.
 */
using SL;
using System.Collections.Generic;
using UnityEngine;

public class CommonSoundFxHelper : MonoBehaviour
{

    [SerializeField]
    private AudioClip audioClip = null;

    [SerializeField]
    [Range(0f, 1f)]
    private float volume = 1f;

    [SerializeField]
    private SoundFxChannel channel;

    [Space] // For random audio clip
    [SerializeField]
    private List<AudioClip> randomAudioClips = new List<AudioClip>();

    public void Play()
    {
        // Play Audio Clip
        if (this.randomAudioClips == null || this.randomAudioClips.Count == 0)
        {
            CommonSoundFxPlayer.Instance.Play(audioClip, volume, channel);
        }
        else
        {
            // The integer Random.Range excludes its upper bound, so the index runs from 0 to Count
            // - 1. Whenever the list has entries it takes priority over audioClip.
            CommonSoundFxPlayer.Instance.Play(randomAudioClips[Random.Range(0, randomAudioClips.Count)], volume, channel);
        }
    }
}
