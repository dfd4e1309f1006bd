// Stand-in for the engine's ParticleSystem: holds whether it plays and its start colour; emitted particles are not drawn.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Play only sets a flag and Emit does nothing, unlike the engine, which spawns and simulates
    /// particles.
    /// </summary>
    public sealed class ParticleSystem : Component
    {
        [SerializeField] MinMaxGradient m_StartColor = new MinMaxGradient(Color.white);

        public bool isPlaying { get; private set; }
        public MainModule main => new MainModule(this);

        public void Play() => isPlaying = true;
        public void Emit(int count) { }

        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system) { this.system = system; }

            public MinMaxGradient startColor { get => system.m_StartColor; set => system.m_StartColor = value; }
        }

        [Serializable]
        public struct MinMaxGradient
        {
            [SerializeField] Color m_Color;

            public MinMaxGradient(Color color) { m_Color = color; }

            public Color color { get => m_Color; set => m_Color = value; }
        }
    }
}
