/*
 * Channel volumes are created on first request and kept for the rest of the run in a static
 * dictionary. Every caller asking for the same channel therefore shares one ChannelVolume and its
 * listeners. Setting VolumeScale notifies those listeners through OnValueChanged.
 */
using System;
using System.Collections.Generic;

namespace SL
{
    /// <summary>
    /// A volume scale for each SoundFxChannel, 1 until changed.
    /// </summary>
    public static class SoundFxChannelsManager
    {
        public class ChannelVolume
        {
            private float volumeScale = 1f;

            public event Action OnValueChanged;

            public float VolumeScale
            {
                get { return this.volumeScale; }
                set
                {
                    this.volumeScale = value;
                    // Listeners hear every assignment, even one that leaves the value unchanged.
                    this.OnValueChanged?.Invoke();
                }
            }
        }

        private static readonly Dictionary<SoundFxChannel, ChannelVolume> channelVolumes = new Dictionary<SoundFxChannel, ChannelVolume>();

        public static ChannelVolume GetChannelVolume(SoundFxChannel channel)
        {
            ChannelVolume channelVolume;
            if (!channelVolumes.TryGetValue(channel, out channelVolume))
            {
                channelVolume = new ChannelVolume();
                channelVolumes.Add(channel, channelVolume);
            }

            return channelVolume;
        }

        /// <summary>
        /// Sets every channel back to full volume.
        /// </summary>
        public static void ResetAll()
        {
            // Only channels already requested are reset; any other channel starts at 1 when first
            // requested.
            foreach (ChannelVolume channelVolume in channelVolumes.Values)
            {
                channelVolume.VolumeScale = 1f;
            }
        }
    }
}
