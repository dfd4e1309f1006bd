/*
 * Abstract base that maps a 0–1 percentage onto a min–max range and lets subclasses apply the
 * result to a RectTransform.
 */
using UnityEngine;
using FENRADEX.Core.Architecture.UI;

namespace FENRADEX.Core.HelperComponent
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class UIRectTransformByPercentage : ContentSetter
    {
        [SerializeField, Range(0, 1), Space]
        private float currentPercentage = 0.5f;

        [SerializeField, HideInNormalInspector]
        protected RectTransform targetRectTransform = default;

        [SerializeField]
        protected float minValue = default;

        [SerializeField]
        protected float maxValue = default;

        protected abstract override void SetContent();

        /// <summary>
        /// The setter neither clamps nor applies; Range only limits the inspector, and a value
        /// outside 0–1 goes past min or max.
        /// </summary>
        public float CurrentPercentage
        {
            get
            {
                return currentPercentage;
            }
            set
            {
                currentPercentage = (value);
            }
        }

        /// <summary>
        /// Linear interpolation. For example, min 100, max 300 and 0.25 give 100 + 200 × 0.25 =
        /// 150.
        /// </summary>
        protected float CurrentValue { get => minValue + (maxValue - minValue) * currentPercentage; }

        public void OnDrawGizmos()
        {
            // Gizmo drawing runs in the editor, so inspector changes show up in the scene view.
            SetContent();
        }

        public void Reset()
        {
            // Unity calls this when the component is added, which links the component's own
            // RectTransform.
            targetRectTransform = GetComponent<RectTransform>();
        }
    }
}
