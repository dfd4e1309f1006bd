using UnityEngine;
using UnityEngine.UI;

public class AdsSwitcher : MonoBehaviour {
    [SerializeField]
    private Text buttonText;

    public void OnEnable () {
        this.UpdateText ();
    }

    public void Switch () {
        // Turns ads off when they are on, and on when they are off.
        FMod.Ads.EnableInterAndBanner = !FMod.Ads.EnableInterAndBanner;
        this.UpdateText ();
    }

    private void UpdateText () {
        this.buttonText.text = "Ads: " + FMod.Ads.EnableInterAndBanner.ToString ();
    }
}
