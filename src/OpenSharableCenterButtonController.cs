/*
 * Shows the button, with a count, only while SharableCenter holds content, and hides it at zero.
 * It refreshes on every OnChanged from Awake until OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenSharableCenterButtonController : MonoBehaviour
{
    [SerializeField]
    private GameObject button;
    [SerializeField]
    private Text countText;
    
    public void Awake()
    {
        UpdateView(SharableCenter.Count);
        SharableCenter.OnChanged += SharableCenter_OnChanged;
    }

    public void OnDestroy()
    {
        SharableCenter.OnChanged -= SharableCenter_OnChanged;
    }

    private void SharableCenter_OnChanged()
    {
        UpdateView(SharableCenter.Count);
    }

    private void UpdateView(int count)
    {
        if (count <= 0)
        {
            button.gameObject.SetActiveExtend(false);
        }
        else
        {
            button.gameObject.SetActiveExtend(true);
            // Counts above 99 are capped, so 150 shows as "99+".
            countText.text = count <= 99 ? count.ToString() : "99+";
        }
    }
}
