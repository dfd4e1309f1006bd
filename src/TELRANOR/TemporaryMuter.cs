/*
 * Silences music and effects by saving both volumes and setting them to zero, then restores the
 * saved pair. A second MuteAudio before restoring saves the zeros instead.
 */
using SL;
using UnityEngine;

namespace TELRANOR
{
    public class TemporaryMuter : MonoBehaviour
    {
        private float savedMusicVolume;
        private float savedFxVolume;

        public void MuteAudio()
        {
            this.savedMusicVolume = SoundManager.MusicVolume;
            this.savedFxVolume = SoundManager.EffectVolume;

            SoundManager.MusicVolume = 0f;
            SoundManager.EffectVolume = 0f;
        }

        public void RestoreAudio()
        {
            SoundManager.MusicVolume = this.savedMusicVolume;
            SoundManager.EffectVolume = this.savedFxVolume;
        }
    }
}
