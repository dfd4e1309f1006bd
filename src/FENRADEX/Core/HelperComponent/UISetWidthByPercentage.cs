/*
 * Applies the base class's interpolated value as the width and leaves the height unchanged.
 */
using UnityEngine;
using FENRADEX.Core.Architecture.UI;

namespace FENRADEX.Core.HelperComponent
{
    public class UISetWidthByPercentage : UIRectTransformByPercentage
    {
        protected override void SetContent()
        {
            // sizeDelta is a struct, so it is copied, changed and written back. With stretched
            // anchors, x is added to the anchors' span.
            Vector2 sizeDelta = targetRectTransform.sizeDelta;
            sizeDelta.x = CurrentValue;
            targetRectTransform.sizeDelta = sizeDelta;
        }
    }
}
