/*
 * The volume is recomputed from maxVolume times SoundManager's effect volume and scale. The
 * MaxVolume setter recomputes it, and so does each OnAudioSettingChange while enabled. OnEnable
 * also applies it at once, so settings changed while disabled take effect.
 */
using UnityEngine;

namespace SL
{
    /// <summary>
    /// Keeps the AudioSource on this object at MaxVolume times the effect volume setting.
    /// </summary>
    [RequireComponent(typeof(AudioSource))]
    public class SoundEffectController : MonoBehaviour
    {
        [SerializeField, Range(0, 1)]
        private float maxVolume = 1f;

        private AudioSource audioSource;

        public AudioSource AudioSource
        {
            get
            {
                // The lookup happens on first use, so UpdateVolume works even when it runs before
                // anything else reads the source.
                if (this.audioSource == null)
                {
                    this.audioSource = this.GetComponent<AudioSource>();
                }

                return this.audioSource;
            }
        }

        public float MaxVolume
        {
            get { return this.maxVolume; }
            set
            {
                this.maxVolume = value;
                this.UpdateVolume();
            }
        }

        public void OnEnable()
        {
            SoundManager.OnAudioSettingChange += this.UpdateVolume;
            this.UpdateVolume();
        }

        public void OnDisable()
        {
            // Unsubscribing stops the static event from reaching a disabled or destroyed
            // component.
            SoundManager.OnAudioSettingChange -= this.UpdateVolume;
        }

        private void UpdateVolume()
        {
            this.AudioSource.volume = this.maxVolume * SoundManager.EffectVolume * SoundManager.EffectVolumeScale;
        }
    }
}
