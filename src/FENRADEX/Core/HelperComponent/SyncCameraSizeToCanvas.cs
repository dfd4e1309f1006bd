/*
 * Runs every frame, in edit mode as well, to set an orthographic camera so its view height matches
 * the canvas height in world units.
 */
using UnityEngine;

namespace FENRADEX.Core.HelperComponent
{
    [ExecuteInEditMode]
    public class SyncCameraSizeToCanvas : MonoBehaviour
    {
        [SerializeField]
        private RectTransform canvasRectTransform = default;

        [SerializeField]
        private Camera targetCamera = default;

        public void LateUpdate()
        {
            // orthographicSize is half the view height. For example, height 1080 at scale 0.01
            // gives 10.8 units, so the size is 5.4.
            targetCamera.orthographicSize = canvasRectTransform.sizeDelta.y * canvasRectTransform.lossyScale.y / 2;
        }
    }
}
