using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The splash scene's loader: it loads the main scene and then marks loading as finished, which
/// lets BrickThrower take input.
/// </summary>
public class MiniFunLoadNextScene : MonoBehaviour {
    public static bool FinishedLoading { get; private set; }

    public void Start () {
        SceneManager.LoadScene (GameConst.MainSceneName);
        FinishedLoading = true;
    }
}
