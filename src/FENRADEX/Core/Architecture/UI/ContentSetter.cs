using UnityEngine;

namespace FENRADEX.Core.Architecture.UI
{
    /// <summary>
    /// Base for components that write their content into a UI element. The content is applied
    /// every frame, so values changed through properties show up on the next Update.
    /// </summary>
    public abstract class ContentSetter : MonoBehaviour
    {
        protected abstract void SetContent();

        public virtual void Update()
        {
            this.SetContent();
        }
    }
}
