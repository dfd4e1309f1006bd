/*
 * Supplies a world position taken from the scene's shared black-particle receiver, which is looked
 * up once on first read and cached.
 */
using FENRADEX.Core;
using FENRADEX.Core.Gameplay.HelperComponent;
using UnityEngine;

public class BlackparticleReceiver : PositionProvider
{
    private TransformPositionProvider blackparticleReceiver;

    public override Vector3 Position
    {
        get
        {
            // The lookup waits until the position is first read, and every later read reuses the
            // cached reference.
            if (blackparticleReceiver == null)
            {
                blackparticleReceiver = Entry.Instance.blackparticleReceiver;
            }

            return blackparticleReceiver.Position;
        }
    }
}
