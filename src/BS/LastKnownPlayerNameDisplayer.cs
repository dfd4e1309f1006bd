/*
 * Shows the last known player name from player data in a Text and fires one of two UnityEvents,
 * depending on whether the name is null, empty or whitespace. It refreshes on enable and whenever
 * PlayerData raises its name-changed event, listening only while enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace BS
{
	public class LastKnownPlayerNameDisplayer : MonoBehaviour
	{
		[SerializeField]
		Text text;

		[Space]
		[SerializeField]
		UnityEvent onNameEmpty;
		[SerializeField]
		UnityEvent onNameNotEmpty;

		public void OnEnable()
		{
			this.UpdateName();

			PlayerData.OnLastKnownPlayerNameChanged += this.PlayerData_OnLastKnownPlayerNameChanged;
		}

		public void OnDisable()
		{
			PlayerData.OnLastKnownPlayerNameChanged -= this.PlayerData_OnLastKnownPlayerNameChanged;
		}

		void PlayerData_OnLastKnownPlayerNameChanged()
		{
			this.UpdateName();
		}

		void UpdateName()
		{
			string lastKnownPlayerName = Entry.Instance.playerDataObject.Data.LastKnownPlayerName;
			this.text.text = lastKnownPlayerName;

			if (string.IsNullOrWhiteSpace(lastKnownPlayerName))
			{
				this.onNameEmpty?.Invoke();
			}
			else
			{
				this.onNameNotEmpty?.Invoke();
			}
		}
	}
}
