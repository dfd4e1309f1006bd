/*
 * Each frame, pushes the stickman's rigidbody with a force proportional to the device
 * accelerometer, so tilting or shaking moves it. It stops once the stickman has died.
 */
using UnityEngine;

public class StickmanShake : MonoBehaviour
{
    [SerializeField]
    private Stickman stickman;
    [SerializeField]
    private Rigidbody2D rigidbody;
    [SerializeField]
    private float shakeFactor;

    private void Update()
    {
        if (stickman.DiedFlag)
        {
            return;
        }

        rigidbody.AddForce(Input.acceleration * shakeFactor);
    }
}
