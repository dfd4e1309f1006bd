/*
 * Turns a mouse press on this object into damage on the current stickman, using the player's tap
 * value. When a tap boost is active, the damage is multiplied by the boost power. It then places a
 * pooled hit effect at the pointer and raises onTakeDamage. The effect prototype is registered
 * with the shared pool in Awake, so later taps can take instances from it.
 */
using FENRADEX.Core.Architecture.Pool;
using UnityEngine;
using UnityEngine.Events;

public class StickmanTapDamageTaker : MonoBehaviour
{
    [SerializeField]
    private GeneralPoolMember hitEffectPrototype;

    private PlayerData playerData;
    private StickmanManager stickmanMan;
    private GeneralPool generalPool;

    [SerializeField]
    private UnityEvent onTakeDamage = new UnityEvent();

    public void Awake()
    {
        Entry entry = Entry.Instance;
        if (entry == null)
        {
            // Without an Entry, the component is disabled and setup stops, leaving the references
            // unset.
            enabled = false;
            Debug.LogWarning("StickmanTapDamageTaker - Entry not found");
            return;
        }

        stickmanMan = entry.stickmanMan;
        playerData = entry.playerDataObject.Data;
        generalPool = entry.GeneralPool;

        // Checked first so that several takers sharing one prototype register it only once.
        if (!generalPool.ContainsPrototype(hitEffectPrototype.PrototypeId))
        {
            generalPool.PushPrototype(hitEffectPrototype);
        }
    }

    public void OnMouseDown()
    {
        double damage = playerData.TapValue;

        if (playerData.IsTapBoosted)
        {
            damage *= Entry.Instance.gameBalance.tapBoostPower;
        }

        stickmanMan.TakeDamage(damage, toStorage: false);

        Vector3 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // ScreenToWorldPoint with the mouse's zero depth gives the camera's z, so the point is put
        // back on the 2D plane.
        position.z = 0;

        SpawnHitEffect(position);

        onTakeDamage.Invoke();
    }

    private void SpawnHitEffect(Vector3 position)
    {
        Component instance = (Component)generalPool.TakeInstance(hitEffectPrototype.PrototypeId, returnComponent: true);
        
        instance.gameObject.SetActive(true);
        instance.transform.position = position;
    }
}
