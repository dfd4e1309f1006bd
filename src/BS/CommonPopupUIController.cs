/*
 * Keeps the shared black background in step with the popup PopupManager reports as active. Each
 * change first sends the background's children back to their former parents. It then follows the
 * active popup's CommonPopupUISetting to show or hide the background, and places the popup either
 * under it or last under the popup root. With no active popup, or one without a setting, the
 * background is only cleared and hidden. A tap on the background closes the active popup if its
 * setting allows it.
 */
using UnityEngine;

namespace BS
{
	public class CommonPopupUIController : MonoBehaviour
	{
		PopupManager popupManager;
		Transform popupRoot;
		BlackBackground blackBackground;

		public void Awake()
		{
			this.popupManager = Entry.Instance.popupManager;
			this.popupRoot = this.popupManager.PopupRoot;
			this.blackBackground = this.popupManager.BlackBackground;

			this.blackBackground.transform.SetParent(this.popupRoot);

			this.blackBackground.OnTapped += this.BlackBackground_OnTapped;
			this.popupManager.OnActivePopupChanged += this.PopupManager_OnActivePopupChanged;
		}

		void PopupManager_OnActivePopupChanged()
		{
			var currentPopup = this.popupManager.ActivePopup;

			if (currentPopup == null)
			{
				this.CleanOnNoActivePopupWithCommonUI();
			}
			else
			{
				CommonPopupUISetting commonUISetting = currentPopup.CommonPopupUISetting;
				if (commonUISetting == null)
				{
					this.CleanOnNoActivePopupWithCommonUI();
				}
				else
				{
					// RemoveChild only queues the move for LateUpdate, and AddChild below takes
					// the current popup off that queue, so it stays while the other children
					// leave.
					this.CleanBlackBackgroundChildren();

					if (commonUISetting.useBlackBackground)
					{
						this.blackBackground.SetVisible(true);
                        this.blackBackground.transform.SetAsLastSibling();
					}
					else
					{
						this.blackBackground.SetVisible(false);
					}

					var popupTransform = currentPopup.transform;

					if (commonUISetting.useBlackBackground && commonUISetting.beChildOfBlackBackground)
					{
						this.blackBackground.AddChild(popupTransform);
					}
					else
					{
						popupTransform.SetParent(this.popupRoot);
						popupTransform.SetAsLastSibling();
					}
				}
			}
		}

		void BlackBackground_OnTapped()
		{
			var currentPopup = this.popupManager.ActivePopup;
			if (currentPopup == null)
			{
				return;
			}

			CommonPopupUISetting commonUISetting = currentPopup.CommonPopupUISetting;
			if (commonUISetting == null)
			{
				return;
			}

			if (commonUISetting.tapOnBlackBackgroundToClose)
			{
				currentPopup.Close();
			}
		}

		void CleanOnNoActivePopupWithCommonUI()
		{
			this.CleanBlackBackgroundChildren();

			this.blackBackground.SetVisible(false);
		}

		void CleanBlackBackgroundChildren()
		{
			foreach (Transform child in this.blackBackground.transform)
			{
				this.blackBackground.RemoveChild(child);
			}
		}
	}
}
