/*
 * Picks a random body-part transform of the current stickman. It chooses only among parts that are
 * enabled in this provider's settings and active in the scene. The class is serializable, so it
 * can be configured inline in another component's inspector.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class StickmanTargetProvider
{
    [Header("Possible Target")]
    [SerializeField]
    private bool head = true;
    [SerializeField]
    private bool body = true;
    [SerializeField]
    private bool leftArm = true;
    [SerializeField]
    private bool rightArm = true;
    [SerializeField]
    private bool leftLeg = true;
    [SerializeField]
    private bool rightLeg = true;

    /// <summary>
    /// A reused list, cleared at the start of each call, so a pick doesn't allocate a new list.
    /// </summary>
    private List<GameObject> stickmanParts = new List<GameObject>();

    public Transform GetRandomTransform()
    {
        var stickman = Entry.Instance.stickmanMan.CurrentStickman;
        stickmanParts.Clear();

        if (head && stickman.head.activeSelf)
        {
            stickmanParts.Add(stickman.head);
        }

        if (body && stickman.body.activeSelf)
        {
            stickmanParts.Add(stickman.body);
        }

        if (leftArm && stickman.leftArm.activeSelf)
        {
            stickmanParts.Add(stickman.leftArm);
        }

        if (rightArm && stickman.rightArm.activeSelf)
        {
            stickmanParts.Add(stickman.rightArm);
        }

        if (leftLeg && stickman.leftLeg.activeSelf)
        {
            stickmanParts.Add(stickman.leftLeg);
        }

        if (rightLeg && stickman.rightLeg.activeSelf)
        {
            stickmanParts.Add(stickman.rightLeg);
        }

        // Random.Range with ints excludes the upper bound, so every gathered part has an equal
        // chance. Three parts give an index from 0 to 2.
        return stickmanParts[Random.Range(0, stickmanParts.Count)].transform;
    }
}
