/*
 * Base component that exposes a value of type T through EncapsulatedClass and runs
 * OnFirstReference once before the first read returns. The subclass supplies the value through
 * GetEncapsulatedClass on every read.
 */
using UnityEngine;

namespace FENRADEX.Core.Architecture
{
    public abstract class ClassEncapsulator<T> : MonoBehaviour
    {
        private bool firstReference = true;

        protected abstract T GetEncapsulatedClass();

        public T EncapsulatedClass
        {
            get
            {
                if (this.firstReference)
                {
                    this.OnFirstReference();
                    // The flag is cleared only after the hook returns, so if OnFirstReference
                    // throws, the hook runs again on the next read.
                    this.firstReference = false;
                }

                return this.GetEncapsulatedClass();
            }
        }

        protected virtual void OnFirstReference()
        {
        }
    }
}
