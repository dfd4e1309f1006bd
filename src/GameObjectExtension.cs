/*
 * SetActiveExtend calls SetActive only when activeSelf differs from the requested state, so an
 * object already in that state is left untouched.
 */
using FENRADEX.Core.Architecture.Pool;
using UnityEngine;

public static class GameObjectExtension
{
    public static void SetActiveExtend(this GameObject gameObject, bool active)
    {
        if(active)
        {
            if (gameObject.activeSelf == false)
                gameObject.SetActive(true);
        }
        else
        {
            if (gameObject.activeSelf == true)
                gameObject.SetActive(false);
        }
    }
}
