/*
 * Holds a ragdoll stickman's shared state: freeze, sting, decay and electric-shock timers that
 * other components read, attachment to another body through a fixed joint, and death. While alive
 * it pushes the body in a random direction on a repeating interval and counts each timer down to
 * zero every frame. Die sets the died flag and raises OnDie. Body parts answer by detaching and
 * raising DyingParts while they shrink. When that count is back at zero, Update destroys the
 * object and tells the stickman manager. A global reset also destroys any stickman that has died.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using FMod;
using UnityEngine;
using UnityEngine.Events;

public class Stickman : MonoBehaviour
{
    [Header("Random force")] [SerializeField]
    private RandomFloat randomForceRange;

    [SerializeField] private RandomFloat randomForceTriggerInteverRange;

    [SerializeField] public PhysicsMaterial2D diedPhysicsMaterial;

    [Header("Freeze")] [SerializeField] public float maxFreezeTime;
    [SerializeField] public Color freezeColor;

    [Header("Components")] public GameObject body;
    public GameObject head;
    public GameObject leftArm;
    public GameObject rightArm;
    public GameObject leftLeg;
    public GameObject rightLeg;

    public Rigidbody2D bodyRigidbody2D;

    public GameObject leftHandlingPoint;
    public GameObject rightHandlingPoint;
    public FixedJoint2D fixedJoint;

    public StickmanBloodtrailSpawner bloodtrailSpawner;

    [SerializeField] [Space] private Animator animator;

    [SerializeField] [Space] private List<GameObject> thunderObjects;

    [SerializeField] [Space] private List<ChangeRandomCharacter> radioactiveParts;

    [SerializeField] [Space] private UnityEvent onSetHealth;

    public event Action OnBeforeDestroy;

    [SerializeField] public Color normalColor = Color.black;
    [Header("Die")] [SerializeField] public float dieGravityScale = 2;
    [SerializeField] private UnityEvent onDied = new UnityEvent();

    [Header("Other effects")] [SerializeField]
    private float maxStungTime = 5;

    [SerializeField] private float maxDecayTime = 5;
    [SerializeField] private float maxElectricShockTime = 5;

    private float currentFreezeTime;
    private float currentStungTime;
    private float currentDecayTime;
    private float currentElectricShockTime;

    /// <summary>
    /// Non-null while joined to another body through the fixed joint; IsAttached reads it.
    /// </summary>
    private Rigidbody2D currentAttachedRigidbody;

    /// <summary>
    /// Number of body parts still shrinking after death; destruction waits until it is zero.
    /// </summary>
    public int DyingParts { get; set; }

    private bool diedFlag;

    public bool DiedFlag
    {
        get => diedFlag;
        private set => diedFlag = value;
    }

    /// <summary>
    /// Starts with an empty handler, so Die can invoke it without a null check.
    /// </summary>
    public event System.Action OnDie = () => { };

    public bool IsAttached => currentAttachedRigidbody != null;

    public float CurrentFreezeTime
    {
        get => currentFreezeTime;
        private set => currentFreezeTime = value;
    }

    public float CurrentStungTime
    {
        get => currentStungTime;
        private set => currentStungTime = value;
    }

    public float MaxStungTime => maxStungTime;

    public float MaxDecayTime => maxDecayTime;

    public float CurrentDecayTime
    {
        get => currentDecayTime;
        private set => currentDecayTime = value;
    }

    public float MaxElectricShockTime => maxElectricShockTime;

    public float CurrentElectricShockTime
    {
        get => currentElectricShockTime;
        private set => currentElectricShockTime = value;
    }

    public void Awake()
    {
        // Subscribed in Awake and removed in OnDestroy, so the static event does not call into
        // destroyed stickmen.
        Resetter.OnReset += Resetter_OnReset;
    }

    public void OnDestroy()
    {
        OnBeforeDestroy?.Invoke();

        Resetter.OnReset -= Resetter_OnReset;
    }

    private void Resetter_OnReset()
    {
        if (DiedFlag)
            DestroyThisStickman();
    }

    private void OnEnable()
    {
        StartCoroutine(TriggerRandomForce());
    }

    private void OnDisable()
    {
        // Ends the random-force loop; OnEnable starts a fresh one.
        StopAllCoroutines();
    }

    public void Die(bool destroyImmediately = false)
    {
        DiedFlag = true;
        // DyingParts is kept: limbs that came off earlier and still shrink stay counted, and the
        // parts that die now count up during this same call.
        CurrentFreezeTime = 0;

        OnDie();

        onDied.Invoke();

        // With destroyImmediately the object goes without waiting for shrinking parts.
        if (destroyImmediately)
            DestroyThisStickman();
    }

    private IEnumerator TriggerRandomForce()
    {
        while (true)
        {
            AddRandomForce(1);
            // The interval field is converted to a float on each pass.
            yield return new WaitForSeconds(randomForceTriggerInteverRange);
        }
    }

    public void AddRandomForce(float factor)
    {
        // Direction is a normalized random vector, scaled by the force range value and the factor.
        // A zero sample normalizes to zero and gives no push.
        bodyRigidbody2D.AddForce(UnityEngine.Random.insideUnitCircle.normalized * randomForceRange * factor);
    }

    public void Update()
    {
        // Once dead, the object is destroyed only when no part is still shrinking; until then
        // nothing here runs and the timers stay where they were.
        if (DiedFlag && DyingParts == 0)
        {
            DestroyThisStickman();
        }

        else if (!diedFlag)
        {
            // Each timer falls by the frame time and stops at zero; for example, 1.5 with
            // deltaTime 0.02 becomes 1.48.
            CurrentFreezeTime = Mathf.MoveTowards(CurrentFreezeTime, 0, Time.deltaTime);
            CurrentStungTime = Mathf.MoveTowards(CurrentStungTime, 0, Time.deltaTime);
            CurrentDecayTime = Mathf.MoveTowards(CurrentDecayTime, 0, Time.deltaTime);
            CurrentElectricShockTime = Mathf.MoveTowards(CurrentElectricShockTime, 0, Time.deltaTime);
        }
    }

    private void DestroyThisStickman()
    {
        Destroy(gameObject);
        // Destroy takes effect at the end of the frame; disabled, Update cannot destroy it again.
        enabled = false;
        Entry.Instance.stickmanMan.StickmanDisappeared();
    }

    public void AddFreezeTime(float duration)
    {
        if (diedFlag)
            return;

        // MoveTowards caps the result at maxFreezeTime; for example, current 4, max 5 and duration
        // 3 give 5.
        CurrentFreezeTime = Mathf.MoveTowards(CurrentFreezeTime, maxFreezeTime, duration);
    }

    public void AddStungTime(float duration)
    {
        // These three timers also accept time after death, and each is capped at its own maximum.
        CurrentStungTime = Mathf.MoveTowards(CurrentStungTime, MaxStungTime, duration);
    }

    public void AddDecayTime(float duration)
    {
        CurrentDecayTime = Mathf.MoveTowards(CurrentDecayTime, MaxDecayTime, duration);
    }

    public void AddElectricShockTime(float duration)
    {
        CurrentElectricShockTime = Mathf.MoveTowards(CurrentElectricShockTime, MaxElectricShockTime, duration);
    }

    public void AttachTo(Rigidbody2D rigidbody2D)
    {
        currentAttachedRigidbody = rigidbody2D;
        // The joint ties this body to the given one only while enabled; Detach clears and disables
        // it.
        fixedJoint.connectedBody = rigidbody2D;
        fixedJoint.enabled = true;
    }

    public void Detach()
    {
        currentAttachedRigidbody = null;
        fixedJoint.connectedBody = null;
        fixedJoint.enabled = false;
    }

    public void ActivateRandomThunder()
    {
        // Random.Range with ints excludes the upper bound, so any index from 0 to Count - 1 can be
        // picked.
        thunderObjects[UnityEngine.Random.Range(0, thunderObjects.Count)].SetActive(true);
    }

    public void Inflate()
    {
        animator.SetTrigger("Inflate");
    }

    public void Mutate()
    {
        // Each part is activated before it is given a random character.
        foreach (var part in radioactiveParts)
        {
            part.gameObject.SetActive(true);
            part.SetRandomCharacter();
        }
    }

    public void SetHealth()
    {
        onSetHealth?.Invoke();
    }

    /// <summary>
    /// Editor context-menu helpers that add one second of sting or decay.
    /// </summary>
    [ContextMenu("Test_AddStungTime")]
    public void Test_AddStungTime()
    {
        AddStungTime(1);
    }

    [ContextMenu("Test_AddDecayTime")]
    public void Test_AddDecayTime()
    {
        AddDecayTime(1);
    }
}
