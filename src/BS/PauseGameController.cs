/*
 * Exposes the static pause state to scene events. Its methods set or flip
 * PauseGameManager.IsPausing, and each state change while this component exists fires onPaused or
 * onUnpaused.
 */
using UnityEngine;
using UnityEngine.Events;

namespace BS
{
	public class PauseGameController : MonoBehaviour
	{
		[SerializeField]
		UnityEvent onPaused;
		[SerializeField]
		UnityEvent onUnpaused;

		/// <summary>
		/// Subscribed in Awake and removed in OnDestroy.
		/// </summary>
		public void Awake()
		{
			PauseGameManager.OnStateChanged += this.PauseGameManager_OnStateChanged;
		}

		public void OnDestroy()
		{
			PauseGameManager.OnStateChanged -= this.PauseGameManager_OnStateChanged;
		}

		void PauseGameManager_OnStateChanged()
		{
			if (PauseGameManager.IsPausing)
			{
				this.onPaused?.Invoke();
			}
			else
			{
				this.onUnpaused?.Invoke();
			}
		}

		public void SwitchState()
		{
			PauseGameManager.SwitchState();
		}

		public void Pause()
		{
			// The manager ignores an unchanged value, so a repeated Pause fires nothing and keeps
			// the saved time scale.
			PauseGameManager.IsPausing = true;
		}

		public void Unpause()
		{
			PauseGameManager.IsPausing = false;
		}
	}
}
