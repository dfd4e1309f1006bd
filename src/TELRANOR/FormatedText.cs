/*
 * Fills a Text from a format string whose {0} receives the key content, wrapped in a rich-text
 * colour tag. Every SetText overload ends in SetText(string, Color), which stores the content and
 * colour for later refreshes. ExecuteInEditMode lets the context menu update the text in the
 * editor.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TELRANOR
{
	[RequireComponent(typeof(Text))]
	[ExecuteInEditMode]
	public class FormatedText : MonoBehaviour {

		[SerializeField][MultilineAttribute] string format = "Normal text, {0}";
		[SerializeField] string keyContent = "Key Content";
		[SerializeField] Color keyColor;
		[SerializeField] bool trimFinalString;
		
		[SerializeField][HideInInspector] Text text;
		double lastNumber;
		bool isFirstNumber = true;

		[ContextMenu("SetText")]
		public void SetText () 
		{
			SetText (keyContent);
		}

		public void SetKeyContentColor (Color color, bool refresImmediately)
		{
			keyColor = color;
			if (refresImmediately)
			{
				SetText (keyContent);
			}
		}

		public void SetNumber (double number, System.Func<string> getStringFunc)
		{
			// getStringFunc runs only on the first call or when the number changes, so a caller
			// polling each frame builds no new string while the value is steady.
			if (isFirstNumber || lastNumber != number)
			{
				SetText (getStringFunc());
				lastNumber = number;
				isFirstNumber = false;
			}
		}

		public void SetText (string keyContent)
		{
			SetText (keyContent, keyColor);
		}

		public void SetText (string format, string keyContent)
		{
			SetText (format, keyContent, keyColor);
		}

		public void SetText(string format, string keyContent, Color keyColor)
		{
			this.format = format;
			SetText (keyContent, keyColor);
		}

		public void SetText (string keyContent, Color keyColor)
		{
			this.keyColor = keyColor;
			this.keyContent = keyContent;
			
			// The format receives one argument, so a placeholder such as {1} throws
			// FormatException.
			var finalText = string.Format(format, GetFormatedKeyContent(keyContent));
			if (trimFinalString)
			{
				finalText = finalText.Trim();
			}
			text.text = finalText;
		}

		string GetFormatedKeyContent (string keyContent)
		{
			if (!string.IsNullOrEmpty(keyContent))
			{
				// ToHtmlStringRGBA gives eight hex digits, e.g. opaque red becomes FF0000FF. Empty
				// content yields an empty string instead of an empty tag.
				return string.Format("<color=#{0}>{1}</color>", ColorUtility.ToHtmlStringRGBA (keyColor), keyContent);
			}
			return "";
		}

		public void Reset ()
		{
			text = GetComponent<Text>();
			// Starts the key colour at the Text's own colour.
			keyColor = text.color;
		}
	} 
}
