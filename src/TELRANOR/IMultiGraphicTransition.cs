using System.Collections.Generic;
using UnityEngine.UI;

namespace TELRANOR
{
    /// <summary>
    /// A selectable whose state transition also tints graphics besides its targetGraphic.
    /// </summary>
    public interface IMultiGraphicTransition
    {
        List<Graphic> AdditionalTargetGraphics { get; }
    }
}
