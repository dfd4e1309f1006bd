/*
 * Forwards Unity's renderer visibility messages to two serialized dispatchers: one fires when this
 * object's renderer becomes visible to a camera, the other when it becomes invisible.
 */
using UnityEngine;
using FENRADEX.Core.Architecture;

namespace FENRADEX.Core.HelperComponent
{
    public class RendererVisibilityTriggerer : MonoBehaviour
    {
        [SerializeField]
        private OrderedEventDispatcher onVisible = default;

        [SerializeField]
        private OrderedEventDispatcher onInvisible = default;

        /// <summary>
        /// Unity sends these two messages only to scripts on an object that has a Renderer.
        /// </summary>
        public void OnBecameInvisible()
        {
            onInvisible.Dispatch();
        }

        public void OnBecameVisible()
        {
            onVisible.Dispatch();
        }
    }
}
