/*
 * Sets the global Time.timeScale from a float argument; 0 stops scaled time.
 */
using UnityEngine;

namespace FENRADEX.Core.HelperComponent
{
    public class TimeScaleSetter : MonoBehaviour
    {
        public void Set(float value)
        {
            Time.timeScale = value;
        }
    }
}
