/*
 * On its own Awake, calls FirstAwake on each IFirstWakeComponent in this object's scene that is
 * not yet marked Awoke. It then marks the component, so a later pass by another service skips it.
 */
using UnityEngine;

namespace FENRADEX.Core.Architecture
{
    public class FirstAwakeService : MonoBehaviour
    {
        #region Methods

        private void Awake()
        {
            // FindObjectsOfType returns only active objects from all loaded scenes. The scene test
            // below limits the pass to this object's scene, and inactive objects are not reached.
            foreach (Transform transformInCurrentScene in FindObjectsOfType<Transform>())
            {
                if (transformInCurrentScene.gameObject.scene == this.gameObject.scene)
                {
                    foreach (IFirstWakeComponent component in transformInCurrentScene.GetComponents<IFirstWakeComponent>())
                    {
                        if (!component.Awoke)
                        {
                            component.FirstAwake();
                            component.Awoke = true;
                        }
                    }
                }
            }
        }

        #endregion
    }
}
