// Stand-in for the engine's Cursor: nothing is drawn, so setting the cursor only keeps what was set.
namespace UnityEngine
{
    public static class Cursor
    {
        internal static Texture2D texture;
        internal static Vector2 hotspot;

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            Cursor.texture = texture;
            Cursor.hotspot = hotspot;
        }
    }
}
