/*
 * Holds a static pause flag that sets Time.timeScale to 0 and, on unpausing, restores the scale
 * saved when the pause began, notifying listeners only on real changes.
 */
using System;
using UnityEngine;

namespace BS
{
	public class PauseGameManager : MonoBehaviour
	{
		public static event Action OnStateChanged;

		static bool isPausing;

		public static bool IsPausing
		{
			get
			{
				return isPausing;
			}

			set
			{
				if (isPausing == value)
				{
					return;
				}

				isPausing = value;

				if (isPausing)
				{
					savedTimeScale = Time.timeScale;
					Time.timeScale = 0;
				}
				else
				{
					Time.timeScale = savedTimeScale;
				}

				OnStateChanged?.Invoke();
			}
		}

		static float savedTimeScale;

		public static void SwitchState()
		{
			IsPausing = !IsPausing;
		}
	}
}
