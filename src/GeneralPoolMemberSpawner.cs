/*
 * Registers its prototype in the shared general pool once, then on Spawn takes an instance of that
 * prototype, moves it to the spawning position and activates it.
 */
using FENRADEX.Core.Architecture.Pool;
using UnityEngine;

public class GeneralPoolMemberSpawner : MonoBehaviour
{
    [SerializeField] GeneralPoolMember prototype;
    [SerializeField] Transform spawningPosition;

    bool inited = false;

    public void Awake()
    {
        TryInit();
    }

    void TryInit()
    {
        if (inited)
            return;

        if(!Entry.Instance.GeneralPool.ContainsPrototype(prototype.PrototypeId))
        {
            Entry.Instance.GeneralPool.PushPrototype(prototype);
        }

        inited = true;
    }

    [ContextMenu("Spawn")]
    public void Spawn()
    {
        // Spawn runs TryInit itself, so it also works if called before Awake, and the inited flag
        // keeps registration to a single check.
        TryInit();
        var member  = Entry.Instance.GeneralPool.TakeInstance(prototype.PrototypeId, true) as Component;
        member.transform.position = spawningPosition.position;

        member.gameObject.SetActive(true);
    }
}
