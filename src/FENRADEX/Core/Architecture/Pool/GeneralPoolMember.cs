using UnityEngine;

namespace FENRADEX.Core.Architecture.Pool
{
    /// <summary>
    /// A component that a MultiPrototypesPool clones. A prototype's id is its own instance id, and
    /// its clones carry the same id, so every copy can ask the pool for more.
    /// </summary>
    public class GeneralPoolMember : MonoBehaviour
    {
        private int prototypeId;

        private bool isPoolInstance;

        public int PrototypeId
        {
            get { return this.isPoolInstance ? this.prototypeId : this.GetInstanceID(); }
        }

        public MultiPrototypesPool<GeneralPoolMember> Pool { get; set; }

        public bool InPool { get; internal set; }

        internal void SetPoolInstance(MultiPrototypesPool<GeneralPoolMember> pool, int prototypeId)
        {
            this.Pool = pool;
            this.prototypeId = prototypeId;
            this.isPoolInstance = true;
        }

        /// <summary>
        /// Only clones made by the pool go back to it, once; a prototype or an object without a
        /// pool stays as it is.
        /// </summary>
        public virtual void TryReturnToPool()
        {
            if (this.isPoolInstance && !this.InPool && this.Pool != null)
            {
                this.Pool.ReturnInstance(this);
            }
        }
    }
}
