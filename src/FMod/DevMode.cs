/*
 * Holds a process-wide static dev-mode flag; once SetAsDevMode sets it, nothing in this class
 * clears it.
 */
using UnityEngine;

namespace FMod
{
    public class DevMode : MonoBehaviour
    {
        private static bool isInDevMode;

        public static bool IsInDevMode
        {
            get { return isInDevMode; }
        }

        public static void SetAsDevMode()
        {
            isInDevMode = true;
        }
    }
}
