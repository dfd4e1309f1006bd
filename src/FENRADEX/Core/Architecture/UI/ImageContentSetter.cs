/*
 * Abstract ContentSetter for components that must sit beside a UI Image. It caches that Image in a
 * serialized field hidden from the normal inspector.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FENRADEX.Core.Architecture.UI
{
    [RequireComponent(typeof(Image))]
    public abstract class ImageContentSetter : ContentSetter
    {
        #region Attributes

        [SerializeField, HideInNormalInspector]
        private Image image;

        #endregion

        #region Properties

        /// <summary>
        /// Falls back to GetComponent when the cached field is empty, for example when Reset has
        /// not filled it.
        /// </summary>
        protected Image Image
        {
            get
            {
                if (this.image == null)
                {
                    this.image = this.GetComponent<Image>();
                }

                return this.image;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Unity calls Reset when the component is added or reset in the editor, which fills the
        /// cache before play.
        /// </summary>
        public virtual void Reset()
        {
            this.image = this.GetComponent<Image>();
        }

        #endregion
    }
}
