/*
 * Scrolls the main texture of this object's renderer at a constant speed by moving its offset
 * every frame, wrapping each axis into 0–1.
 */
using UnityEngine;

namespace FENRADEX.Core.HelperComponent
{
    [RequireComponent(typeof(Renderer))]
    public class TextureScroller : MonoBehaviour
    {
        [SerializeField]
        private Vector2 speed = Vector2.left;

        /// <summary>
        /// Hidden, and filled by Reset when the component is added, so it stays null if the
        /// component was never reset.
        /// </summary>
        [SerializeField, HideInInspector]
        private Renderer targetRenderer;

        private Material mainMaterial;

        public void Awake()
        {
            // Renderer.material returns a copy owned by this renderer, so the scrolling leaves
            // other users of the shared material unchanged.
            mainMaterial = targetRenderer.material;
        }

        public void Update()
        {
            Vector2 offset = mainMaterial.mainTextureOffset + speed * Time.deltaTime;
            // Wrapping keeps the offset small. For example, 1.02 becomes 0.02 and -0.03 becomes
            // 0.97.
            offset.x = Mathf.Repeat(offset.x, 1f);
            offset.y = Mathf.Repeat(offset.y, 1f);
            mainMaterial.mainTextureOffset = offset;
        }

        public void OnDestroy()
        {
            // The per-renderer instance made in Awake is released with this component.
            Destroy(mainMaterial);
        }

        public void Reset()
        {
            targetRenderer = GetComponent<Renderer>();
        }
    }
}
