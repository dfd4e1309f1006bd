/*
 * Every frame, in edit mode as well, puts the on or off sprite on an Image to match the Toggle's
 * state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FENRADEX.Core.HelperComponent
{
    [RequireComponent(typeof(Toggle))]
    [ExecuteInEditMode]
    public class ToggleSpriteSwaper : MonoBehaviour
    {
        [SerializeField]
        private Image targetGraphic = default;

        [SerializeField]
        private Sprite onSprite = default;

        [SerializeField]
        private Sprite offSprite = default;

        private Toggle toggle = default;

        private void Awake()
        {
            // Not serialized, so it is fetched on Awake, which ExecuteInEditMode also runs in the
            // editor.
            toggle = GetComponent<Toggle>();
        }

        private void Update()
        {
            // No Image is assigned, so there is nothing to update.
            if (targetGraphic == null) return;

            targetGraphic.sprite = toggle.isOn ? onSprite : offSprite;
        }

        private void Reset()
        {
            // Defaults to the Toggle's own target graphic; the as cast gives null when that
            // graphic is not an Image.
            targetGraphic = GetComponent<Toggle>().targetGraphic as Image;
        }
    }
}
