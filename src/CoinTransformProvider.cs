/*
 * Reports the world position of the coin transform held by Entry, read fresh on each access.
 */
using FENRADEX.Core;
using UnityEngine;

public class CoinTransformProvider : PositionProvider
{
    public override Vector3 Position => Entry.Instance.coinPosition.position;
}
