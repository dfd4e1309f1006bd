/*
 * Binds a slider to the sound-effect volume and shows an on/off text and sprite, off only at
 * exactly zero. While enabled, each slider change stores the slider's 0 to 1 normalized value as
 * the volume and refreshes both.
 */
using SL;
using UnityEngine;
using UnityEngine.UI;

namespace TELRANOR
{
	public class SoundSettingController : MonoBehaviour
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
			// Assigned before the listener is added, so showing the stored volume does not trigger
			// a write back.
			this.slider.normalizedValue = SoundManager.EffectVolume;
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
			SoundManager.EffectVolume = this.slider.normalizedValue;
			this.SetStatusText();
			this.SetStatusImage();
		}

		void SetStatusText()
		{
			this.statusText.text = SoundManager.EffectVolume > 0 ? onString : offString;
		}

		void SetStatusImage()
		{
			this.statusImage.sprite = SoundManager.EffectVolume > 0 ? onSprite : offSprite;
		}
	}
}
