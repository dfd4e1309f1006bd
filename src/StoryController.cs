/*
 * Shows the story object on the first Start where the PlayerPrefs flag is unset, then sets the
 * flag. TryShowStory can show the story again on demand.
 */
using UnityEngine;

public class StoryController : MonoBehaviour
{
    private const string ShowedStoryKey = "StoryControllerKey";

    [SerializeField]
    private GameObject storyObjectPrototype;

    private GameObject storyObjectInstance;

    public void Start()
    {
        if (PlayerPrefs.GetInt(ShowedStoryKey, 0) == 0)
        {
            TryShowStory();

            PlayerPrefs.SetInt(ShowedStoryKey, 1);
            // Saved at once so the flag persists without waiting for a normal shutdown.
            PlayerPrefs.Save();
        }
    }

    public void TryShowStory()
    {
        // Reactivates the existing instance instead of creating a second one.
        if (storyObjectInstance != null)
        {
            storyObjectInstance.SetActive(true);
            return;
        }

        storyObjectInstance = Instantiate(storyObjectPrototype);

        storyObjectInstance.SetActive(true);
    }
}
