/*
 * Per-popup flags CommonPopupUIController reads to show, tap-close and parent under the black
 * background.
 */
using UnityEngine;

namespace BS
{
	[DisallowMultipleComponent]
	public class CommonPopupUISetting : MonoBehaviour
	{
		[Space]
		public bool useBlackBackground = true;
        public bool tapOnBlackBackgroundToClose = true;
		public bool beChildOfBlackBackground = true;
	}
}
