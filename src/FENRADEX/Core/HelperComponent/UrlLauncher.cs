/*
 * Opens the serialized URL through Application.OpenURL when Launch is called.
 */
using UnityEngine;

namespace FENRADEX.Core.HelperComponent
{
    public class UrlLauncher : MonoBehaviour
    {
        [SerializeField]
        private string url = "";

        public void Launch()
        {
            Application.OpenURL(url);
        }
    }
}
