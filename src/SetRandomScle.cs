using System;
using UnityEngine;

/// <summary>
/// An empty component marked Obsolete, with no fields or behaviour.
/// </summary>
[Obsolete]
public class SetRandomScle : MonoBehaviour
{
}
