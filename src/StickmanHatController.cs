/*
 * One hat worn by a stickman, weighted for random picking by its configured hat weight. Detaching
 * rescales the hat, fires onDetach and sets the static HasDroppingHat flag for any hat but id 0.
 * Destroying a detached non-zero hat clears that flag again. Tapping opens the reward popup, fires
 * onTapped and hides the hat.
 */
using UnityEngine;
using TELRANOR;
using UnityEngine.Events;

public class StickmanHatController : MonoBehaviour, IWeighted
{
    [SerializeField] int hatId;

    [SpaceAttribute]
    [SerializeField] float scaleWhenDetach = 1;

    [SpaceAttribute]
    [SerializeField] UnityEvent onDetach = new UnityEvent();
    [SerializeField] UnityEvent onTapped = new UnityEvent();

    public static bool HasDroppingHat { get; private set; }

    float activeWeight = -1;
    bool detached = false;


    public float Weight
    {
        get
        {
            // The weight is read once and cached; -1 marks it as not yet read.
            if (activeWeight < 0)
            {
                activeWeight = Entry.Instance.hatsSetting.hats[HatId].weight;
            }
            return activeWeight;
        }
    }
    public int HatId => hatId;


    public void OnTapped()
    {
        Entry.Instance.hatRewardPopup.Show(HatId);
        onTapped.Invoke();

        this.gameObject.SetActive(false);

        MyAnalytics.LogCollectHat(); 
    }

    public void Detach()
    {
        transform.localScale = Vector3.one * scaleWhenDetach;
        detached = true;

        onDetach.Invoke();

        HasDroppingHat = (hatId != 0);
    }

    public void OnDestroy()
    {
        if (detached && hatId != 0)
            HasDroppingHat = false;
    }
}
