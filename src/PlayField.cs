/*
 * Sizes and places the rectangular play area when the component awakes. Init can first adjust a
 * height-reference transform and this object's position for a screen notch and for banner ads. It
 * then reads the height from that transform's scale and the width from the main camera, moves the
 * four walls to the edges, and builds the bounds used for containment tests. Init ends by setting
 * Inited and raising the static OnInited event. Other objects read Height, Width, the half sizes
 * and the bounds, so they need Init to have run.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class PlayField : MonoBehaviour
{
    /// <summary>
    /// Because it starts with an empty handler, invoking it is never a null call, even when nothing
    /// has subscribed.
    /// </summary>
    public static event Action OnInited = () => { };

    /// <summary>
    /// This just used for get Height related
    /// </summary>
    [SerializeField]
    private Transform heightReference = null;

    [Header("Walls")]
    [SerializeField]
    private GameObject wallLeft = null;
    [SerializeField]
    private GameObject wallRight = null;
    [SerializeField]
    private GameObject wallTop = null;
    [SerializeField]
    private GameObject wallBottom = null;


    [Space]
    [SerializeField]
    private float iPhoneXNotchHeight = 0.22f;

    [SerializeField]
    private float bannerAdsHeight = 1.0f;

    [Header("Test")]
    [SerializeField]
    private bool test_hasNotch = false;
    [SerializeField]
    private bool test_detectByRatio = false;

    private float height;
    /// <summary>
    /// Backing fields for the half sizes: SetWidth and SetWallsPosition use them directly, while
    /// callers outside read HalftHeight and HalftWidth.
    /// </summary>
    private float haftHeight;
    private float width;
    private float haftWidth;

    private Bounds bound;

    private bool inited = false;

    public bool HasNotch { get; private set; }

    public bool Inited
    {
        get
        {
            return inited;
        }

        private set
        {
            inited = value;
        }
    }

    public float Height
    {
        get
        {
            return height;
        }

        private set
        {
            height = value;
        }
    }

    public float Width
    {
        get
        {
            return width;
        }

        private set
        {
            width = value;
        }
    }

    public float HalftHeight
    {
        get
        {
            return haftHeight;
        }

        private set
        {
            haftHeight = value;
        }
    }

    public float HalftWidth
    {
        get
        {
            return haftWidth;
        }

        private set
        {
            haftWidth = value;
        }
    }

    public void Awake()
    {
        Init();
    }

    /// <summary>
    /// Unit vector from startPoint toward the field's centre. Unity's normalized gives a zero
    /// vector when startPoint is at the centre.
    /// </summary>
    public Vector3 GetInwardVector(Vector3 startPoint)
    {
        return (transform.position - startPoint).normalized;
    }

    /// <summary>
    /// Tests against the bounds built in Init; before Init has run, the bounds are the default
    /// zero-size box.
    /// </summary>
    public bool IsInPlayField(Vector3 testPoint)
    {
        return bound.Contains(testPoint);
    }

    /// <summary>
    /// The notch and banner corrections change heightReference's scale, so they have to run before
    /// Height is read from it. The walls and bounds need both Height and Width, so they come last.
    /// </summary>
    void Init()
    {
        HasNotch = CheckHasNotch();
        CorrectForIphoneX();
    
        CorrectBannerAds();
    
        Height = heightReference.lossyScale.y; // This is Y-Scale value
        HalftHeight = Height / 2;
    
        SetWidth();
        SetWallsPosition();
    
    
        // The large z size means Contains depends only on the x and y extents.
        bound = new Bounds(transform.position, new Vector3(width, height, 9999f));
    
        Inited = true;
        OnInited();
    }

    void SetWidth()
    {
        Camera cam = Camera.main;
        // An orthographic size is half the visible height, so the width is aspect × 2 × size; for
        // example 0.5625 × 2 × 8 = 9.
        width = cam.aspect * cam.orthographicSize * 2; // Value Camera.main.orthographicSize is Camera Size
        haftWidth = width / 2;
    }

    void SetWallsPosition()
    {
        float z = wallLeft.transform.localPosition.z;

        // Each wall sits at a half extent from the centre and keeps the left wall's original z.
        wallLeft.transform.localPosition = new Vector3(-haftWidth, 0, z);
        wallRight.transform.localPosition = new Vector3(haftWidth, 0, z);
        wallTop.transform.localPosition = new Vector3(0, HalftHeight, z);
        wallBottom.transform.localPosition = new Vector3(0, -HalftHeight, z);
    }

    void CorrectForIphoneX()
    {
        // CheckHasNotch returns false, so this method returns here.
        if (!HasNotch) return;

        Vector3 heightReferenceScale = heightReference.localScale;

        Vector3 position = transform.position;

        // The height shrinks by the notch and the centre drops by half the notch. The top edge
        // therefore moves down by the full notch, and the bottom edge stays where it was.
        heightReferenceScale.y -= iPhoneXNotchHeight;
        position.y -= iPhoneXNotchHeight / 2;


        heightReference.localScale = heightReferenceScale;

        transform.position = position;
    }

    void CorrectBannerAds()
    {
        // When EnableInterAndBanner is true, nothing is adjusted.
        if (FMod.Ads.EnableInterAndBanner) return;

        Vector3 heightReferenceScale = heightReference.localScale;
        Vector3 position = transform.position;
        // The height grows by bannerAdsHeight and the centre drops by half of it. With 1.0, the
        // top edge stays put and the bottom edge moves down by 1.0.
        heightReferenceScale.y += bannerAdsHeight;
        position.y -= bannerAdsHeight / 2;
        heightReference.localScale = heightReferenceScale;
        transform.position = position;
    }

    bool CheckHasNotch()
    {
        return false;
    }
}
