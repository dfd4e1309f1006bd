// Stand-in for the engine's Input: the host sets the mouse; presses over colliders get the mouse messages. No finger touches, no tilt.
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public int fingerId { get; }
        public Vector2 position { get; }
        public TouchPhase phase { get; }
    }

    public static class Input
    {
        static Vector2 mouse;
        static bool pressed, wasPressed, down, up;
        static Collider2D pressedCollider, hovered;

        [ModuleInitializer]
        internal static void Hook()
        {
            Host.BeforeUpdate += Frame;
            Host.Resetting += () =>
            {
                pressed = wasPressed = down = up = false;
                pressedCollider = hovered = null;
            };
        }

        // For the host: where the pointer is and whether the button is held.
        public static void SetMouse(Vector2 position, bool down)
        {
            mouse = position;
            pressed = down;
        }

        public static Vector3 mousePosition => mouse;
        public static Vector3 acceleration => Vector3.zero;
        /// <summary>
        /// Only button 0 ever reports a press in this stub; Unity also reports the right and middle
        /// buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && pressed;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;

        public static Touch[] touches => new Touch[0];
        public static int touchCount => 0;

        static void Frame()
        {
            down = pressed && !wasPressed;
            up = !pressed && wasPressed;
            wasPressed = pressed;

            Dispatch();
        }

        // The mouse messages go to the topmost collider under the pointer.
        static void Dispatch()
        {
            var camera = Camera.main;
            // Hover messages go out only while the button is held, and OnMouseExit and OnMouseDrag
            // are never sent, unlike Unity, which tracks hover without a press.
            if (camera == null || !pressed && !up) { hovered = null; return; }
            var hit = Physics2D.OverlapPoint(camera.ScreenToWorldPoint(mouse));
            var over = pressed ? hit : null;
            if (over != null && over != hovered) Send(over, "OnMouseEnter");
            hovered = over;
            if (over != null) Send(over, "OnMouseOver");
            if (down)
            {
                pressedCollider = hit;
                if (hit != null) Send(hit, "OnMouseDown");
            }
            if (up && pressedCollider != null)
            {
                Send(pressedCollider, "OnMouseUp");
                if (hit == pressedCollider) Send(pressedCollider, "OnMouseUpAsButton");
                pressedCollider = null;
            }
        }

        static void Send(Collider2D to, string message)
        {
            if (to != null) to.gameObject.SendMessage(message, null, SendMessageOptions.DontRequireReceiver);
        }
    }
}
