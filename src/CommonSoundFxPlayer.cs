/*
 * Keeps one player that persists across scenes. It registers an audio-source prototype with the
 * shared pool, and for each sound request it takes a pooled instance and hands it the clip, volume
 * and channel. Any extra copy destroys itself in Awake.
 */
using SL;
using UnityEngine;

public class CommonSoundFxPlayer : MonoBehaviour
{
    [SerializeField] private CommonSoundFxAudioSource audioSourcePrototype;

    public static CommonSoundFxPlayer Instance { get; private set; }

    public void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);

            Entry.Instance.GeneralPool.PushPrototype(audioSourcePrototype);
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    public void Play(AudioClip audioClip, float volume, SoundFxChannel channel)
    {
        var audioSource = Entry.Instance.GeneralPool.TakeInstance(audioSourcePrototype.PrototypeId, true) as CommonSoundFxAudioSource;
        audioSource.Play(audioClip, volume, channel);
    }
}
