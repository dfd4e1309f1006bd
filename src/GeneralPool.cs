/*
 * A pool of GeneralPoolMember prototypes whose TryPushPrototype registers a prototype only when
 * its PrototypeId is not present yet.
 */
using FENRADEX.Core.Architecture.Pool;
using UnityEngine;

public class GeneralPool : MultiPrototypesPool<GeneralPoolMember>
{
    public void TryPushPrototype(GeneralPoolMember prototype)
    {
        if(!ContainsPrototype(prototype.PrototypeId))
        {
            PushPrototype(prototype);
        }
    }
}
