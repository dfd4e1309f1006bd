/*
 * On the first stickman collision after each enable, takes a silhouette instance from the general
 * pool and parents it to the hit object. The silhouette is placed at this brick's position and
 * turned to face along the first contact normal. A collision without contact points raises
 * onFailedToStick instead.
 */
using FENRADEX.Core.Architecture.Pool;
using UnityEngine;
using UnityEngine.Events;

public class BrickStickToStickman : MonoBehaviour
{
    [SerializeField] GeneralPoolMember silhouettePrototype;
    [SerializeField] UnityEvent onFailedToStick = new UnityEvent();

    bool stickedFlag = false;
    public void OnEnable()
    {
        stickedFlag = false;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (stickedFlag) { return; }

        if (!collision.gameObject.CompareTag("stickman"))
        {
            return;
        }

        var contacts = collision.contacts;

        if (contacts.Length == 0)
        {
            onFailedToStick.Invoke();

            return;
        }

        var contact = contacts[0];

        var generalPool = Entry.Instance.GeneralPool;
        // The prototype is registered before TakeInstance looks it up by PrototypeId; this runs on
        // every successful stick.
        generalPool.TryPushPrototype(silhouettePrototype);

        var instance = generalPool.TakeInstance<Component>(silhouettePrototype.PrototypeId, true);

        instance.gameObject.SetActive(true);

        // Passing true keeps the world transform while reparenting, so the silhouette moves with
        // the stickman from then on.
        instance.transform.SetParent(collision.transform, true);
        instance.transform.position = this.transform.position;
        instance.transform.up = contact.normal;

        stickedFlag = true;
    }
}
