/*
 * Pushes the particle's rigidbody with a random force of up to factor every frame while enabled,
 * and stops when disabled.
 */
using System.Collections;
using UnityEngine;


public class LiquidParticleMovement : MonoBehaviour
{
    [SerializeField]
    private float factor = 1;
    [SerializeField]
    private float interval = 0.5f;

    [SerializeField]
    private LiquidParticle liquidParticle;


    public void OnEnable()
    {
        StartCoroutine(AddRandomForceLoop());
    }

    public void OnDisable()
    {
        StopAllCoroutines();
    }

    private IEnumerator AddRandomForceLoop()
    {
        while (true)
        {
            liquidParticle.rigidbody2D.AddForce(UnityEngine.Random.insideUnitCircle * factor);
            yield return null;
        }
    }

    public void Reset()
    {
        // Fills the reference from the same object when the component is reset in the editor.
        liquidParticle = GetComponent<LiquidParticle>();
    }
}
