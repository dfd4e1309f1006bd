using UnityEngine;

/// <summary>
/// Marks a serialized field that the inspector shows only in debug mode.
/// </summary>
public class HideInNormalInspectorAttribute : PropertyAttribute {
}
