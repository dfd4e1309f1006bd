/*
 * Spawns a pooled explosion at each contact point when something tagged "stickman" touches this
 * object, by collision or by trigger as the two flags allow. The explosion prototype is registered
 * with the shared pool once, either in Awake or on the first spawn.
 */
using FENRADEX.Core.Architecture.Pool;
using UnityEngine;

public class StickmanCollisionExplosion : MonoBehaviour
{
    [SerializeField] private GeneralPoolMember explosionPrototype;

    [SerializeField] private bool onCollision;
    [SerializeField] private bool onTriggerer;

    /// <summary>
    /// Serialized but hidden, so a value saved as true in the asset, or copied into a clone of a
    /// live instance, skips Init in Awake. SpawnExplosion therefore checks for the pool again.
    /// </summary>
    [SerializeField] [HideInInspector] private bool inited;

    /// <summary>
    /// A reused buffer of ten contacts; GetContacts fills at most its length, so further contacts
    /// are dropped without allocating.
    /// </summary>
    private ContactPoint2D[] hitContacts = new ContactPoint2D[10];

    private GeneralPool generalPool;

    public void Awake()
    {
        if (!inited)
            Init();
    }

    private void Init()
    {
        generalPool = Entry.Instance.GeneralPool;
        generalPool.TryPushPrototype(explosionPrototype);

        inited = true;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (!onCollision)
            return;

        if (!collision.gameObject.CompareTag("stickman"))
            return;

        int hitPointCount = collision.GetContacts(hitContacts);
        hitPointCount = Mathf.Min(hitPointCount, hitContacts.Length);

        SpawnExplosion(hitContacts, hitPointCount);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!onTriggerer)
            return;

        if (!collision.CompareTag("stickman"))
            return;

        int hitPointCount = collision.GetContacts(hitContacts);
        hitPointCount = Mathf.Min(hitPointCount, hitContacts.Length);

        SpawnExplosion(hitContacts, hitPointCount);
    }

    private void SpawnExplosion(ContactPoint2D[] contacts, int contactsCount)
    {
        // The pool can be missing when inited arrived already true; Init then fetches the pool and
        // registers the prototype.
        if (generalPool == null)
            Init();

        for (int i = 0; i < contactsCount; ++i)
        {
            // Each contact takes its own pooled instance, which is activated and moved to that
            // contact point.
            var explosion = generalPool.TakeInstance(explosionPrototype.PrototypeId, true) as Component;
            explosion.gameObject.SetActive(true);
            explosion.transform.position = contacts[i].point;
        }
    }
}
