/*
 * A laser that sweeps around the play field. An emitter sits scanRadius above the field's center.
 * Each frame, rotationTransform turns from startAngle to finishAngle over scanDuration, and a ray
 * is cast from the emitter toward the center. Damage is dealt once each time the ray first touches
 * the stickman. After the sweep, the hit point slides back to the emitter over disappearDuration
 * before Finish. Init waits for the play field if it is not ready yet.
 */
using UnityEngine;


public class RedLaserBall : LaserBall
{
    [SerializeField] private float startAngle;
    [Header("Red LaserBall")]
    [SerializeField] private float radiusMargin = 0.5f;
    [SerializeField] private Transform rotationTransform;
    [SerializeField] private Transform scanTransform;
    [SerializeField] private float scanDuration = 10;
    [SerializeField] private float disappearDuration = 1;
    [SerializeField] private float finishAngle = 720;

    private bool isScanning;
    private Vector3 playFieldCenter;
    private float scanRadius;
    private float scanDistance;
    private int scanLayerMask;
    private bool isHittingPlayer;
    private RaycastHit2D raycastHit2D;

    public override RaycastHit2D RaycastHit2D => raycastHit2D;
    public override Transform ScanTransform => scanTransform;
    public override bool IsScanning => isScanning;
    public override bool IsHittingPlayer => isHittingPlayer;



    protected override void Init()
    {
        // If the play field is not ready, setup waits for its OnInited event, and the handler
        // unsubscribes on its first call.
        if (Entry.Instance.playField.Inited)
        {
            GetScanParameters();
            SetupInitialPosition();
        }
        else
        {
            PlayField.OnInited += PlayField_OnInited;
        }
        // The ray stops only on these layers, so a shield blocks it before it reaches the
        // stickman.
        scanLayerMask = LayerMask.GetMask("Stickman", "Wall", "StickmanShield");
    }

    private void PlayField_OnInited()
    {
        PlayField.OnInited -= PlayField_OnInited;
        GetScanParameters();
        SetupInitialPosition();
    }

    private void GetScanParameters()
    {
        PlayField playField = Entry.Instance.playField;
        playFieldCenter = playField.transform.position;
        // With half sizes 4 and 6 and margin 0.5, the radius is 3.5 and the ray length is 18,
        // three times the larger half size.
        scanRadius = Mathf.Min(playField.HalftHeight, playField.HalftWidth) - radiusMargin;
        scanDistance = Mathf.Max(playField.HalftHeight, playField.HalftWidth) * 3;
    }

    private void SetupInitialPosition()
    {
        rotationTransform.position = playFieldCenter;
        ScanTransform.position = rotationTransform.position + Vector3.up * scanRadius;
    }

    protected override void OnActivate()
    {
        base.OnActivate();
        StartCoroutine(ScanSingle());
    }


    public void TryFinishNow()
    {
        if (!IsBallActive)
        {
            return;
        }

        // Clearing both flags makes LaserBallRenderer hide the beam on its next update.
        StopAllCoroutines();
        isHittingPlayer = false;
        isScanning = false;
        Finish();
    }

    private System.Collections.IEnumerator ScanSingle()
    {
        isScanning = true;
        isHittingPlayer = false;

        PlayerData playerData = Entry.Instance.playerDataObject.Data;

        float t = 0;
        while (t < scanDuration)
        {
            // With angles 0 to 720 over 10 s, the angle at t = 2.5 is 180°, giving two full turns
            // in all.
            rotationTransform.rotation = Quaternion.Euler(0, 0, Mathf.Lerp(startAngle, finishAngle, t / scanDuration));
            // The previous frame's result is captured before Scan, so damage is dealt on entering
            // contact, not every frame of contact.
            bool hitLastFrame = IsHittingPlayer;
            Scan();
            if (IsHittingPlayer && !hitLastFrame)
            {
                CauseDamage();
            }
            if (IsHittingPlayer)
            {
                OnHitPlayerThisFrame(hitLastFrame);
            }
            // MoveTowards ends exactly at scanDuration, so the loop exits.
            t = Mathf.MoveTowards(t, scanDuration, Time.deltaTime);
            // A ball turned off mid-sweep stops early, but still runs Disappear and Finish.
            if (!playerData.IsBallEnable(BallId))
            {
                break;
            }
            yield return null;
        }

        // Cleared so the renderer shows the wall tip while the beam retracts.
        isHittingPlayer = false;
        yield return StartCoroutine(Disappear());

        isScanning = false;
        Finish();
    }

    private System.Collections.IEnumerator Disappear()
    {
        float t = 0;
        // isScanning stays true during this, so the renderer draws the beam shrinking from the
        // last hit point back to the emitter.
        Vector3 startPos = RaycastHit2D.point;
        Vector3 finishPos = ScanTransform.position;

        while (t < disappearDuration)
        {
            t = Mathf.MoveTowards(t, disappearDuration, Time.deltaTime);
            raycastHit2D.point = Vector3.Lerp(startPos, finishPos, t / disappearDuration);
            yield return null;
        }
    }

    private void Scan()
    {
        Vector3 scanPos = ScanTransform.position;
        Vector3 direction = playFieldCenter - scanPos;
        raycastHit2D = Physics2D.Raycast(scanPos, direction, scanDistance, scanLayerMask);
        // A ray that hits nothing has no transform, which counts as not hitting the player.
        if (RaycastHit2D.transform != null)
        {
            isHittingPlayer = RaycastHit2D.transform.gameObject.CompareTag("stickman");
            return;
        }
        isHittingPlayer = false;
    }

    /// <summary>
    /// Called on every frame of contact; hitLastFrame tells a subclass whether the contact is
    /// continuing.
    /// </summary>
    protected virtual void OnHitPlayerThisFrame(bool hitLastFrame)
    {

    }
}
