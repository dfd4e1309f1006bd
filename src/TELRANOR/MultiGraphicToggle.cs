using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace TELRANOR
{
    /// <summary>
    /// Allow you to add arbitrary graphics to toggles
	/// With quick additional you can easily create a custom behaviour for your UI
    /// </summary>
    public class MultiGraphicToggle : Toggle, IMultiGraphicTransition
    {
        [SerializeField, Header("MultiGraphicToggle")]
        List<Graphic> additionalTargetGraphics = new List<Graphic>();

        /// <summary>
        /// All graphics that are additional to targetGraphic
        /// </summary>
        public List<Graphic> AdditionalTargetGraphics
        {
            get
            {
                if (additionalTargetGraphics == null)
                {
                    additionalTargetGraphics = new List<Graphic>();
                }
                return additionalTargetGraphics;
            }
        }

        protected override void DoStateTransition(SelectionState state, bool instant)
        {
            if (transition != Transition.ColorTint)
            {
                base.DoStateTransition(state, instant);
                return;
            }

            // ColorTint is done here instead of in the base call, so targetGraphic and the extra
            // graphics are tinted together; the other modes are left to the base call.
            Color targetColor;
            switch (state)
            {
                case SelectionState.Normal:
                    targetColor = colors.normalColor;
                    break;
                case SelectionState.Highlighted:
                    targetColor = colors.highlightedColor;
                    break;
                case SelectionState.Pressed:
                    targetColor = colors.pressedColor;
                    break;
                case SelectionState.Disabled:
                    targetColor = colors.disabledColor;
                    break;
                default:
                    targetColor = Color.black;
                    break;
            }

            // colorMultiplier scales every channel, alpha included, e.g. a multiplier of 2 doubles
            // a grey of 0.4 to 0.8.
            StartColorTween(targetColor * colors.colorMultiplier, instant);
        }

        /// <summary>
        /// Null entries in the extra list are skipped by the single-graphic overload, so gaps in
        /// the inspector list are harmless.
        /// </summary>
        private void StartColorTween(Color targetColor, bool instant)
        {
            StartColorTween(targetGraphic, targetColor, instant);

            for (int i = 0; i < AdditionalTargetGraphics.Count; i++)
            {
                StartColorTween(AdditionalTargetGraphics[i], targetColor, instant);
            }
        }

        private void StartColorTween(Graphic graphic, Color targetColor, bool instant)
        {
            if (graphic == null)
            {
                return;
            }

            // The last two arguments ignore timeScale and use alpha, so fades still run while the
            // game is paused.
            graphic.CrossFadeColor(targetColor, instant ? 0f : colors.fadeDuration, true, true);
        }
    }
}
