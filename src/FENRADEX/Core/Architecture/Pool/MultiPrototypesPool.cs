using System.Collections.Generic;
using UnityEngine;

namespace FENRADEX.Core.Architecture.Pool
{
    /// <summary>
    /// Pool of clones of several prototypes, each found by its PrototypeId. A taken instance is
    /// active; a returned one is deactivated and handed out again by a later TakeInstance.
    /// </summary>
    public abstract class MultiPrototypesPool<T> where T : GeneralPoolMember
    {
        private readonly Dictionary<int, T> prototypes = new Dictionary<int, T>();

        private readonly Dictionary<int, Stack<T>> returnedInstances = new Dictionary<int, Stack<T>>();

        public bool ContainsPrototype(int prototypeId)
        {
            return this.prototypes.ContainsKey(prototypeId);
        }

        /// <summary>
        /// A prototype pushed again under the same id replaces the earlier one for new clones.
        /// </summary>
        public void PushPrototype(T prototype)
        {
            this.prototypes[prototype.PrototypeId] = prototype;

            if (!this.returnedInstances.ContainsKey(prototype.PrototypeId))
            {
                this.returnedInstances.Add(prototype.PrototypeId, new Stack<T>());
            }
        }

        /// <summary>
        /// Returns the member component when returnComponent is true, else its GameObject.
        /// </summary>
        public object TakeInstance(int prototypeId, bool returnComponent)
        {
            T instance = null;
            Stack<T> returned = this.returnedInstances[prototypeId];

            // Instances destroyed while in the pool compare equal to null and are dropped.
            while (instance == null && returned.Count > 0)
            {
                instance = returned.Pop();
            }

            if (instance == null)
            {
                instance = Object.Instantiate(this.prototypes[prototypeId]);
                instance.SetPoolInstance(this as MultiPrototypesPool<GeneralPoolMember>, prototypeId);
            }

            instance.InPool = false;
            instance.gameObject.SetActive(true);

            if (returnComponent)
            {
                return instance;
            }

            return instance.gameObject;
        }

        public U TakeInstance<U>(int prototypeId, bool returnComponent) where U : class
        {
            return this.TakeInstance(prototypeId, returnComponent) as U;
        }

        public void ReturnInstance(T instance)
        {
            instance.InPool = true;
            instance.gameObject.SetActive(false);
            this.returnedInstances[instance.PrototypeId].Push(instance);
        }
    }
}
