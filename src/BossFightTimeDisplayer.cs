/*
 * Obsolete component that holds a progress image reference; its Update does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Obsolete]
public class BossfightTimeDisplayer : MonoBehaviour
{
    [SerializeField]
    private Image progressImage;

    public void Update()
    {
    }
}
