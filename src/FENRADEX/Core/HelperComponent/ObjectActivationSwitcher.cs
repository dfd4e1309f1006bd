/*
 * Toggles one serialized GameObject between active and inactive each time Switch is called.
 */
using UnityEngine;

namespace FENRADEX.Core.HelperComponent
{
    public class ObjectActivationSwitcher : MonoBehaviour
    {
        [SerializeField]
        private GameObject targetObject = default;

        public void Switch()
        {
            // Reads activeSelf, the object's own flag, so an inactive parent does not change which
            // way it flips.
            targetObject.SetActive(!targetObject.activeSelf);
        }
    }
}
