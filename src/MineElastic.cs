/*
 * Holds two inspector-set scale limits, defaulting to 0.8 and 1.
 */
using UnityEngine;

public class MineElastic : MonoBehaviour {

    [SerializeField]
    private float minScale = 0.8f;
    [SerializeField]
    private float maxScale = 1f;
	
	
}
