/*
 * Places copies of a blood trail prototype under a randomly chosen blood point transform, pruning
 * points that no longer exist.
 */
using TELRANOR;
using System.Collections.Generic;
using UnityEngine;

public class StickmanBloodtrailSpawner : MonoBehaviour
{
  [SerializeField]
  private GameObject bloodTrailPrototype;

  [SerializeField]
  private List<Transform> bloodPoints;

  [Header("Test")]
  [SerializeField]
  private int test_bloodPointId = 1;

  [ContextMenu("SpawnRandom")]
  public void SpawnRandom()
  {
    Transform point = GetRandomBloodPoint();
    if (point == null)
    {
      return;
    }

    SpawnAt(point);
  }


  private void SpawnAt(Transform bloodPoint)
  {
    // Parented to the point so the trail moves with it; the copy is activated in case the
    // prototype is inactive.
    GameObject instance = Instantiate(bloodTrailPrototype, bloodPoint);
    instance.SetActive(true);
  }



  private Transform GetRandomBloodPoint()
  {
    // Walks backwards so removals do not shift indices still to be visited; Unity's == null also
    // matches destroyed objects.
    for (int i = bloodPoints.Count - 1; i >= 0; i--)
    {
      if (bloodPoints[i] == null)
      {
        bloodPoints.RemoveAt(i);
      }
    }
    if (bloodPoints.Count == 0)
    {
      // With no points left SpawnRandom spawns nothing.
      return null;
    }
    return bloodPoints.GetRandomItem();
  }
}
