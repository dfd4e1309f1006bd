// Stand-in for the engine's Camera: an orthographic view over the fixed screen; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        static readonly List<Camera> all = new List<Camera>();

        public float orthographicSize = 5f;
        public Color backgroundColor;
        public int cullingMask = -1;
        public RenderTexture targetTexture;

        public Camera() { all.Add(this); }

        // The first enabled camera on an active object tagged MainCamera.
        public static Camera main
        {
            get
            {
                all.RemoveAll(c => c == null);
                return all.Find(c => c.enabled && c.gameObject.activeInHierarchy && !c.gameObject.IsAsset && c.CompareTag("MainCamera"));
            }
        }

        public float aspect => (float)Screen.width / Screen.height;

        public void Render() { }

        /// <summary>
        /// The camera's rotation is ignored here and in WorldToScreenPoint, while Unity maps points
        /// through the camera's full transform.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = orthographicSize / (Screen.height / 2f);
            var p = transform.position;
            return new Vector3(p.x + (position.x - Screen.width / 2f) * unit, p.y + (position.y - Screen.height / 2f) * unit, p.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float unit = orthographicSize / (Screen.height / 2f);
            var p = transform.position;
            return new Vector3((position.x - p.x) / unit + Screen.width / 2f, (position.y - p.y) / unit + Screen.height / 2f, position.z - p.z);
        }
    }
}
