/*
 * Switches the scene into and out of a bossfight view. Setup saves the main camera's culling mask
 * and waits a configurable delay. It then shows the header, applies a mask built from a serialized
 * layer list and enables a second camera. Unsetup reverses those steps, stopping the delay first
 * if it is still running. The isInBossfight flag turns repeat calls of either method into no-ops.
 * The bossfight mask is built once and then cached.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossfightSceneSetup : MonoBehaviour
{
    [SerializeField]
    private GameObject bossfightHeader;
    [SerializeField]
    private Camera bossfightCamera;

    [Space, SerializeField]
    List<SingleUnityLayer> mainCameraCullingMaskInBossfightWrappedList;
    /// <summary>
    /// Non-null once the mask has been built, so it acts as the cache flag; edits to the wrapped
    /// layer list after the first build are not picked up.
    /// </summary>
    string[] mainCameraCullingMaskInBossfightList;
    int mainCameraCullingMaskInBossfight;

    [SerializeField] float preparationDuration = 2;

    int savedMainCameraCullingMask;

    bool isInBossfight = false;
    Coroutine setupCoroutine;

    [ContextMenu("SetUpBossfightScene")]
    public Coroutine SetupBossfightScene()
    {
        // A second call while already in a bossfight returns null instead of a coroutine, so
        // callers that wait on the result must handle null.
        if (isInBossfight)
        {
            return null;
        }
        isInBossfight = true;

        // Saved before the preparation delay, so UnsetupBossfightScene during it restores this mask.
        savedMainCameraCullingMask = Camera.main.cullingMask;

        return setupCoroutine = StartCoroutine(SetupAsync());
    }

    IEnumerator SetupAsync()
    {
        yield return new WaitForSeconds(preparationDuration);

        bossfightHeader.gameObject.SetActive(true);

        Camera.main.cullingMask = GetMainCameraCullingMaskInBossfight();

        bossfightCamera.enabled = true;
    }

    [ContextMenu("UnsetupBossfightScene")]
    public void UnsetupBossfightScene()
    {
        if (!isInBossfight)
        {
            return;
        }

        // Stopped if still in the preparation delay, so it does not set the bossfight up later.
        StopCoroutine(setupCoroutine);

        bossfightHeader.gameObject.SetActive(false);

        Camera.main.cullingMask = savedMainCameraCullingMask;

        bossfightCamera.enabled = false;

        isInBossfight = false;
    }

    /// <summary>
    /// Builds the mask lazily on first use. Each serialized layer index is turned into its layer
    /// name, and the names are combined with LayerMask.GetMask; for example, layers 0 and 5 give
    /// bits 1 | 32 = 33.
    /// </summary>
    int GetMainCameraCullingMaskInBossfight()
    {
        if (mainCameraCullingMaskInBossfightList != null)
        {
            return mainCameraCullingMaskInBossfight;
        }

        mainCameraCullingMaskInBossfightList = new string[mainCameraCullingMaskInBossfightWrappedList.Count];

        for (int i = 0; i < mainCameraCullingMaskInBossfightWrappedList.Count; i++)
        {
            mainCameraCullingMaskInBossfightList[i] = LayerMask.LayerToName(mainCameraCullingMaskInBossfightWrappedList[i].LayerIndex);
        }

        mainCameraCullingMaskInBossfight = LayerMask.GetMask(mainCameraCullingMaskInBossfightList);
        return mainCameraCullingMaskInBossfight;
    }
}
