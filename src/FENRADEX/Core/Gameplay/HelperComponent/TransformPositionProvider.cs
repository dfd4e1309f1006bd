using UnityEngine;

namespace FENRADEX.Core.Gameplay.HelperComponent
{
    /// <summary>
    /// Provides the world position of a transform, its own one when none is set.
    /// </summary>
    public class TransformPositionProvider : PositionProvider
    {
        [SerializeField]
        private Transform target;

        public override Vector3 Position
        {
            get { return (this.target != null ? this.target : this.transform).position; }
        }
    }
}
