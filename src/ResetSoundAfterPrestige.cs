/*
 * On each reset, restores every sound-effect channel and the global effect and music volume scales
 * to their defaults, and stops any temporary music.
 */
using FENRADEX.Core;
using UnityEngine;
using UnityEngine.Events;

public class ResetSoundAfterPrestige : MonoBehaviour
{
    void Start()
    {
        // The handler is subscribed in Start and removed in OnDestroy, so it stays active while
        // the object is disabled.
        Resetter.OnReset += Resetter_OnReset;
    }

    void OnDestroy()
    {
        Resetter.OnReset -= Resetter_OnReset;
    }

    private void Resetter_OnReset()
    {
        SL.SoundFxChannelsManager.ResetAll();
        SL.SoundManager.EffectVolumeScale = 1.0f;
        SL.SoundManager.MusicVolumeScale = 1.0f;
        Entry.Instance.LifeTimeMusic.StopTemporaryMusic();
    }
}
