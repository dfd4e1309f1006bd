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
    string[] mainCameraCullingMaskInBossfightList;
    int mainCameraCullingMaskInBossfight;

    [SerializeField] float preparationDuration = 2;

    int savedMainCameraCullingMask;

    bool isInBossfight = false;

    [ContextMenu("SetUpBossfightScene")]
    public Coroutine SetupBossfightScene()
    {
        if (isInBossfight)
        {
            return null;
        }
        isInBossfight = true;

        return StartCoroutine(SetupAsync());
    }

    IEnumerator SetupAsync()
    {
        yield return new WaitForSeconds(preparationDuration);

        bossfightHeader.gameObject.SetActive(true);

        // The main camera mask is saved only after the preparation delay, so UnsetupBossfightScene
        // restores whatever mask was current when the swap happened.
        savedMainCameraCullingMask = Camera.main.cullingMask;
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

        bossfightHeader.gameObject.SetActive(false);

        Camera.main.cullingMask = savedMainCameraCullingMask;

        bossfightCamera.enabled = false;

        isInBossfight = false;
    }

    /// <summary>
    /// Built once from the serialized layer list and cached; changes to that list after the first
    /// call are ignored. An empty list yields mask 0.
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
