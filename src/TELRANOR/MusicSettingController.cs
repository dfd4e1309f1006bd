/*
 * Binds a slider to the music volume and shows an on/off text and sprite, on for any volume above
 * zero. While enabled, each slider change writes the normalized value to the volume and refreshes
 * both.
 */
using SL;
using UnityEngine;
using UnityEngine.UI;

namespace TELRANOR
{
	public class MusicSettingController : MonoBehaviour
	{
		[SerializeField]
		Slider slider;

		[SerializeField]
		string onString = "on";
		[SerializeField]
		string offString = "off";
		[Space]
		[SerializeField]
		Text statusText;

		[Space]
		[SerializeField]
		Image statusImage;
		[SerializeField]
		Sprite onSprite;
		[SerializeField]
		Sprite offSprite;

		public void OnEnable()
		{
			// Set before the listener is added, so loading the saved volume does not write it
			// back.
			this.slider.normalizedValue = SoundManager.MusicVolume;
			this.SetStatusText();
			this.SetStatusImage();

			this.slider.onValueChanged.AddListener(OnSliderValue_Changed);
		}

		public void OnDisable()
		{
			this.slider.onValueChanged.RemoveListener(OnSliderValue_Changed);
		}

		void OnSliderValue_Changed(float value)
		{
			SoundManager.MusicVolume = this.slider.normalizedValue;
			this.SetStatusText();
			this.SetStatusImage();
		}

		void SetStatusText()
		{
			this.statusText.text = SoundManager.MusicVolume > 0 ? onString : offString;
		}

		void SetStatusImage()
		{
			this.statusImage.sprite = SoundManager.MusicVolume > 0 ? onSprite : offSprite;
		}
	}
}
