/*
 * Goes straight to the "splash" scene when consent was already asked, and otherwise stores the
 * player's choice in GDPRManager.IsConsent.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GDPRPopupController : MonoBehaviour
{
    public void Awake()
    {
        if (GDPRManager.Asked)
        {
            LoadMainScene();
        }
    }

    public void LoadMainScene()
    {
        SceneManager.LoadScene("splash");
    }

    public void SetConsent(bool isConsent)
    {
        GDPRManager.IsConsent = isConsent;
    }
}
