/*
 * Fills a popup's title and body, shows the image area only when a sprite is given, and then
 * activates the popup object.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoPopup : MonoBehaviour
{
    [SerializeField]
    private GameObject popupObject;

    [SerializeField]
    private Text titleText;
    [SerializeField]
    private Text contentText;
    [SerializeField]
    private GameObject imageWrapper;
    [SerializeField]
    private Image image;

    public void Show(string title, string textContent)
    {
        // Passing a null sprite hides the image area.
        Show(title, textContent, null);
    }
    public void Show(string title, string textContent, Sprite sprite)
    {
        titleText.text = title;
        contentText.text = textContent;

        //Set image
        if (sprite == null)
        {
            imageWrapper.gameObject.SetActiveExtend(false);
        }
        else
        {
            // The sprite is assigned only when one is given, so while hidden the image keeps its
            // previous sprite.
            imageWrapper.gameObject.SetActiveExtend(true);
            image.sprite = sprite;
        }

        //Show popup
        popupObject.SetActive(true);
    }
}
