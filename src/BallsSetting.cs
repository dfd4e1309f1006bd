/*
 * Asset holding the ball list as name and sprite pairs; the scroll view reads entries by index,
 * which serves as the ball id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "BallsSetting", menuName = "Idle Balls/BallsSetting")]
public class BallsSetting : ScriptableObject
{
  /// <summary>
  /// The getter returns the serialized list itself, so changes made through it affect the asset's
  /// list.
  /// </summary>
  public List<BallInfo> Balls { get => balls; private set => balls = value; }

  [Serializable]
  public struct BallInfo
  {
    public string name;
    public Sprite sprite;
  }
  [SerializeField]
  private List<BallInfo> balls = new List<BallInfo>();

}
