/*
 * Shows the black particle object only while its stickman is alive and the shared evil-twin object
 * is active, and checks again every frame.
 */
using UnityEngine;

public class StickmanBlackParticle : MonoBehaviour
{
    [SerializeField] private Stickman stickman;
    [SerializeField] private GameObject blackParcticleObject;
    private GameObject evilTwinObject;

    public void Awake()
    {
        evilTwinObject = Entry.Instance.evilTwinObject;
    }

    public void Update()
    {
        blackParcticleObject.SetActiveExtend(!stickman.DiedFlag && evilTwinObject.activeSelf);
    }
}
