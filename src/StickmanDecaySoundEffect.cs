/*
 * Enables the decay sound's AudioSource only while the decay timer runs. Its volume is the
 * remaining time over the peak reached since the timer last rose.
 */
using System;
using SL;
using UnityEngine;

public class StickmanDecaySoundEffect : MonoBehaviour
{
    [SerializeField] private Stickman stickman;

    [SerializeField] private SoundEffectController soundEffectController;

    [SerializeField] [Range(0, 1)] private float maxVolume = 1;

    private float currentMaxDecayTime;
    private float lastDecayTime;

    public void Update()
    {
        bool decay = stickman.CurrentDecayTime > 0;

        if (soundEffectController.AudioSource.enabled != decay)
            soundEffectController.AudioSource.enabled = decay;

        // Any rise in the timer becomes the new full level. For example, a peak of 4 with 1 left
        // gives a quarter of maxVolume.
        if (stickman.CurrentDecayTime > lastDecayTime)
        {
            currentMaxDecayTime = stickman.CurrentDecayTime;
        }

        if (decay)
            soundEffectController.MaxVolume =
                Mathf.Lerp(0, maxVolume, stickman.CurrentDecayTime / currentMaxDecayTime);

        lastDecayTime = stickman.CurrentDecayTime;
    }
}
