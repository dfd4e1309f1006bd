/*
 * Exposes a Vector3 position that callers read through one property.
 */
using UnityEngine;

namespace FENRADEX.Core.Architecture
{
    public interface IPositionProvider
    {
        Vector3 Position { get; }
    }
}
