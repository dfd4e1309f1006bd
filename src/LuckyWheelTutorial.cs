/*
 * Shows the tutorial object until SetCompleted hides it and saves a PlayerPrefs flag, so later
 * Awakes keep it hidden. Further calls do nothing within the same instance.
 */
using UnityEngine;

public class LuckyWheelTutorial : MonoBehaviour
{
    private const string LuckyWheelTutorialKey = "CompletedLuckWheelTutorial";

    [SerializeField] private GameObject tutorialObject;
    private bool setAsCompleted;

    public void Awake()
    {
        bool tutorialCompleted = PlayerPrefs.GetInt(LuckyWheelTutorialKey, 0) == 1;
        tutorialObject.SetActive(!tutorialCompleted);
    }

    public void SetCompleted()
    {
        if (setAsCompleted) return;

        tutorialObject.SetActive(false);
        PlayerPrefs.SetInt(LuckyWheelTutorialKey, 1);
        PlayerPrefs.Save();
        setAsCompleted = true;
    }
}
