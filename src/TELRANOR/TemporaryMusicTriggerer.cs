/*
 * Passes temporary-music play and stop calls on to the LifeTimeMusic held by Entry.Instance.
 */
using UnityEngine;

namespace TELRANOR
{
	public class TemporaryMusicTriggerer : MonoBehaviour
	{
		public void Play(ScaledAudioClip scaledAudioClip)
		{
			Entry.Instance.LifeTimeMusic.PlayTemporaryMusic(scaledAudioClip);
		}

		public void StopTemporaryMusic()
		{
			Entry.Instance.LifeTimeMusic.StopTemporaryMusic();
		}
	}
}
