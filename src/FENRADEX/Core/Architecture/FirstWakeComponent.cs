/*
 * Base for components that FirstAwakeService wakes: subclasses implement FirstAwake, and Awoke
 * holds the flag the service reads and sets.
 */
using UnityEngine;

namespace FENRADEX.Core.Architecture
{
    public abstract class FirstWakeComponent : MonoBehaviour, IFirstWakeComponent
    {
        private bool awoke;

        #region IFirstWakeComponent Members

        public abstract void FirstAwake();

        public bool Awoke
        {
            get { return this.awoke; }
            set { this.awoke = value; }
        }

        #endregion
    }
}
