/*
 * Every frame, in edit mode as well, shows the on or off object to match the Toggle's state. It
 * also points the Toggle's target graphic at the matching graphic.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace FENRADEX.Core.HelperComponent
{
    [RequireComponent(typeof(Toggle))]
    [ExecuteInEditMode]
    public class ToggleObjectSwaper : MonoBehaviour
    {
        [SerializeField]
        SwapObject onObject = new SwapObject();

        [SerializeField]
        SwapObject offObject = new SwapObject();

        [Serializable]
        private class SwapObject
        {
            [SerializeField]
            public GameObject mainObject = default;

            [SerializeField]
            public Graphic targetGraphic = default;

            /// <summary>
            /// A missing object is skipped, so either state can be left empty.
            /// </summary>
            public void SetActive(bool active)
            {
                if (mainObject != null)
                    mainObject.SetActive(active);
            }
        }

        [SerializeField, HideInInspector]
        private Toggle toggle = default;

        /// <summary>
        /// Runs in the editor too, so the right object is shown while editing.
        /// </summary>
        private void Update()
        {
            if (toggle.isOn)
            {
                onObject.SetActive(true);
                offObject.SetActive(false);
                // Switching targetGraphic makes the Toggle's color transitions apply to the
                // visible state's graphic; a null graphic is assigned as is.
                toggle.targetGraphic = onObject.targetGraphic;
            }
            else
            {
                onObject.SetActive(false);
                offObject.SetActive(true);
                toggle.targetGraphic = offObject.targetGraphic;
            }
        }

        private void Reset()
        {
            // The Toggle field is hidden and filled only here; RequireComponent makes sure a
            // Toggle exists.
            toggle = GetComponent<Toggle>();
        }
    }
}
