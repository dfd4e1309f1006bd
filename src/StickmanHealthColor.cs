/*
 * Each frame, tints a UI graphic by the stickman's spawn immortality. Saturation is zero, giving
 * white, right after a spawn, and rises to full, giving pure red, as the immortal time runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class StickmanHealthColor : MonoBehaviour
{
    [SerializeField]
    private Graphic graphic;

    private StickmanManager stickmanManager;

    public void Awake()
    {
        stickmanManager = Entry.Instance.stickmanMan;
    }

    public void Update()
    {
        graphic.color = Color.HSVToRGB(0, 1 - stickmanManager.ImmortalTimeProgress, 1);
    }
}
