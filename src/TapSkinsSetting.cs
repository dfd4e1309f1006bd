/*
 * Inspector-edited list of tap skins. A skin's id is its index in the list, so ids run from 0 to
 * Count - 1.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "TapSkinsSetting", menuName = "Idle Balls/TapSkinsSetting")]
public class TapSkinsSetting : ScriptableObject
{
    [SerializeField]
    private List<TapSkinInfo> tapSkins = new List<TapSkinInfo>();

    public int Count => tapSkins.Count;

    public TapSkinInfo GetSkin(int id)
    {
        return tapSkins[id];
    }
}
