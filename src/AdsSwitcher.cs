using UnityEngine;
using UnityEngine.UI;

public class AdsSwitcher : MonoBehaviour {
    [SerializeField]
    private Text buttonText;

    public void OnEnable () {
        this.UpdateText ();
    }

    public void Switch () {
        // Always sets the flag to true, so pressing it again never turns ads off.
        FMod.Ads.EnableInterAndBanner = true;
        this.UpdateText ();
    }

    private void UpdateText () {
        this.buttonText.text = "Ads: " + FMod.Ads.EnableInterAndBanner.ToString ();
    }
}
