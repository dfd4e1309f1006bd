/*
 * Fades a graphic's alpha from maxAlpha to zero over coolTime real seconds when the object is
 * enabled, raising events at the start and at the end of the fade.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Cooler : MonoBehaviour
{
    [SerializeField] Graphic graphic;
    [SerializeField] GameObject refObject;
    [SerializeField] float coolTime = 1f;
    [SerializeField] float maxAlpha = 0.8f;
    [Space]
    [SerializeField] private UnityEvent onStartCooling = new UnityEvent();
    [SerializeField] private UnityEvent onFinishedCooling = new UnityEvent();

    float startCoolTime;
    bool cooling;
    /// <summary>
    /// Holds refObject's active flag as it was at disable time; a new fade starts on enable only if
    /// that flag was false, or on the first enable.
    /// </summary>
    bool lastState;

    public void OnEnable()
    {
        if (!lastState)
        {
            lastState = true;
            startCoolTime = Time.realtimeSinceStartup;
            cooling = true;
            onStartCooling.Invoke();
        }
    }

    public void OnDisable()
    {
        lastState = refObject.activeSelf;
    }

    public void Update()
    {
        if (!cooling)
        {
            return;
        }

        // Real time since startup is used, so the fade ignores timeScale; e.g. with coolTime 1,
        // after 0.5 s the alpha is 0.4 when maxAlpha is 0.8.
        float t = (Time.realtimeSinceStartup - startCoolTime) / coolTime;
        Color color = graphic.color;
        color.a = Mathf.Lerp(maxAlpha, 0f, t);
        graphic.color = color;

        if(t >= 1f)
        {
            cooling = false;
            onFinishedCooling.Invoke();
        }
    }
}
