/*
 * Asset holding the list of music entries that the background player indexes by music id.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "MusicCollection", menuName = "Idle Balls/MusicCollection")]
public class MusicCollection : ScriptableObject
{
    public List<MusicInfo> musics;
}
