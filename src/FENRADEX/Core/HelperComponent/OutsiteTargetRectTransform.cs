/*
 * Abstract base that gives subclasses a serialized RectTransform to act on, which defaults to the
 * one on the same GameObject.
 */
using UnityEngine;

namespace FENRADEX.Core.HelperComponent
{
    public abstract class OutsiteTargetRectTransform : MonoBehaviour
    {
        [SerializeField]
        private RectTransform targetRectTransform = default;

        protected RectTransform TargetRectTransform { 
            get => targetRectTransform;
            private set => targetRectTransform = value;
        }

        public void Reset()
        {
            // Unity calls Reset when the component is added or reset in the editor; GetComponent
            // returns null if there is no RectTransform.
            TargetRectTransform = GetComponent<RectTransform>();
        }

        public void OnValidate()
        {

        }
    }
}
