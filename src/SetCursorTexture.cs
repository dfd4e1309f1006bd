/*
 * On awake, replaces the system cursor with a texture at a given hotspot, skipping this in the
 * editor unless useInEditor is set.
 */
using UnityEngine;

public class SetCursorTexture : MonoBehaviour
{
    [SerializeField]
    private bool useInEditor = false;
    [SerializeField]
    private Texture2D texture2D = null;
    [SerializeField]
    private Vector2 hotspot = default;

    public void Awake()
    {
        if (Application.isEditor && !useInEditor)
            return;

        Cursor.SetCursor(texture2D, hotspot, CursorMode.Auto);
    }
}
