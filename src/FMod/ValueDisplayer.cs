/*
 * Base for labels that poll a value every frame. The Text is rewritten only when IsDifferentValue
 * reports a change; OnEnable shows the current value at once.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FMod
{
	public abstract class ValueDisplayer<T> : MonoBehaviour where T : System.IComparable
	{
		[SerializeField] Text text;

		T lastValue;

		protected abstract T GetCurrentValue();

		protected virtual string GetString(T value)
		{
			return value.ToString();
		}

		protected virtual bool IsDifferentValue(T oldValue, T newValue)
		{
			return oldValue.CompareTo(newValue) != 0;
		}

		public void OnEnable()
		{
			// init first value
			lastValue = GetCurrentValue();
			Display(lastValue);
		}

		public virtual void Update()
		{
			var newValue = GetCurrentValue();
			if (IsDifferentValue(lastValue, newValue))
			{
				lastValue = newValue;
				Display(newValue);
			}
		}

		protected virtual void Display(T currentValue)
		{
			text.text = GetString(currentValue);
		}

		/// <summary>
		/// Unity calls Reset when the component is added in the editor, wiring the Text on the same
		/// object.
		/// </summary>
		public virtual void Reset()
		{
			text = GetComponent<Text>();
		}
	}
}
