/*
 * Has empty Start and Update methods and no behavior.
 */
using UnityEngine;

public class FreezeBeam : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
