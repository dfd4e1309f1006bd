using System;
using UnityEngine;

[Serializable]
public class SingleUnityLayer
{
    [SerializeField]
    private int m_LayerIndex = 0;

    /// <summary>
    /// Return the layer, just the layer you chose. Index from 0 to 31.
    /// </summary>
    public int LayerIndex { get { return m_LayerIndex; } }

    /// <summary>
    /// Change layer
    /// </summary>
    public void Set(int _layerIndex)
    {
        // Values outside 0..31 are ignored and the current layer is kept.
        if (_layerIndex >= 0 && _layerIndex < 32)
        {
            m_LayerIndex = _layerIndex;
        }
    }

    /// <summary>
    /// Return the mask from index, for use with physics layermask, like: Physics.Raycast, OverlapSphere etc
    /// </summary>
    public int Mask { get { return 1 << m_LayerIndex; } }
}
