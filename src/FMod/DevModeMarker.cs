/*
 * Sets the static dev-mode flag as soon as this component's Awake runs.
 */
using UnityEngine;

namespace FMod
{
    public class DevModeMarker : MonoBehaviour
    {
        public void Awake()
        {
            DevMode.SetAsDevMode();
        }
    }
}
