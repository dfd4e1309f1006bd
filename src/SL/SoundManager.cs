using System;
using UnityEngine;

namespace SL
{
    /// <summary>
    /// The player's music and effect volumes and the chosen music, kept in PlayerPrefs. The
    /// volume scales are not kept: they mute sound for a while, e.g. during a full-screen ad.
    /// </summary>
    public static class SoundManager
    {
        private const string MusicVolumeKey = "MusicVolume";
        private const string EffectVolumeKey = "EffectVolume";
        private const string MusicIdKey = "MusicId";

        private static float musicVolumeScale = 1f;
        private static float effectVolumeScale = 1f;

        /// <summary>
        /// Raised when a volume or a volume scale changes.
        /// </summary>
        public static event Action OnAudioSettingChange;

        public static event Action OnMusicIdChanged;

        /// <summary>
        /// The stored volume, as set; what is heard is this times MusicVolumeScale.
        /// </summary>
        public static float MusicVolume
        {
            get { return PlayerPrefs.GetFloat(MusicVolumeKey, 1f); }
            set { SaveVolume(MusicVolumeKey, value); }
        }

        /// <summary>
        /// The stored volume, as set; what is heard is this times EffectVolumeScale.
        /// </summary>
        public static float EffectVolume
        {
            get { return PlayerPrefs.GetFloat(EffectVolumeKey, 1f); }
            set { SaveVolume(EffectVolumeKey, value); }
        }

        public static float MusicVolumeScale
        {
            get { return musicVolumeScale; }
            set
            {
                musicVolumeScale = value;
                OnAudioSettingChange?.Invoke();
            }
        }

        public static float EffectVolumeScale
        {
            get { return effectVolumeScale; }
            set
            {
                effectVolumeScale = value;
                OnAudioSettingChange?.Invoke();
            }
        }

        /// <summary>
        /// Index of the background music in the MusicCollection.
        /// </summary>
        public static int MusicId
        {
            get { return PlayerPrefs.GetInt(MusicIdKey, 0); }
            set
            {
                PlayerPrefs.SetInt(MusicIdKey, value);
                PlayerPrefs.Save();
                OnMusicIdChanged?.Invoke();
            }
        }

        private static void SaveVolume(string key, float value)
        {
            PlayerPrefs.SetFloat(key, value);
            PlayerPrefs.Save();
            OnAudioSettingChange?.Invoke();
        }
    }
}
