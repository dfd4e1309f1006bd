/*
 * Copies the sprite's current color into the particle system's start color every frame, so newly
 * emitted particles follow the sprite's tint.
 */
using UnityEngine;

public class ParticleStartCorlorSync : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer sourceSprite;

    [SerializeField]
    private ParticleSystem targetParticles;

    public void Reset()
    {
        targetParticles = GetComponent<ParticleSystem>();
    }

    private void Update()
    {
        ParticleSystem.MainModule particleMain = targetParticles.main;
        particleMain.startColor = new ParticleSystem.MinMaxGradient(sourceSprite.color);
    }
}
