/*
 * Abstract MonoBehaviour base for IPositionProvider, whose subclasses supply the Position getter.
 */
using FENRADEX.Core.Architecture;

using UnityEngine;

namespace FENRADEX.Core
{
    public abstract class PositionProvider : MonoBehaviour, IPositionProvider
    {
        public abstract Vector3 Position { get; }
    }
}
