/*
 * Component marked obsolete whose Awake does nothing.
 */
using UnityEngine;

[System.Obsolete]
public class LogLocalNotification : MonoBehaviour {
	public void Awake () {
	}
}
