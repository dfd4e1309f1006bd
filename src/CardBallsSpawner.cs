/*
 * Obsolete component with no fields or behavior.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Obsolete]
public class CardBallsSpawner : MonoBehaviour
{
}
