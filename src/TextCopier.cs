/*
 * Copies a UI Text's string onto another Text when Copy is called, along with its colour if
 * copyColor is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextCopier : MonoBehaviour
{
    [SerializeField]
    private Text sourceText;
    [SerializeField]
    private Text targetText;
    [SerializeField, Space]
    private bool copyColor;

    public void Copy()
    {
        targetText.text = sourceText.text;
        if (copyColor)
        {
            targetText.color = sourceText.color;
        }
    }

    /// <summary>
    /// Editor default: the target becomes this object's own Text component.
    /// </summary>
    public void Reset()
    {
        targetText = GetComponent<Text>();
    }
}
