// Stand-in for the engine's Input: the host sets the mouse, touches and tilt; presses over colliders get the mouse messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static Vector2 mouse;
        static bool pressed, wasPressed, down, up;
        static readonly Dictionary<int, Vector2> fingers = new Dictionary<int, Vector2>(), lastFingers = new Dictionary<int, Vector2>();
        static readonly Dictionary<int, Vector2> released = new Dictionary<int, Vector2>();
        static Touch[] touchList = new Touch[0];
        static Collider2D pressedCollider, hovered;

        [ModuleInitializer]
        internal static void Hook()
        {
            Host.BeforeUpdate += Frame;
            Host.Resetting += () =>
            {
                pressed = wasPressed = down = up = false;
                fingers.Clear();
                lastFingers.Clear();
                released.Clear();
                touchList = new Touch[0];
                pressedCollider = hovered = null;
            };
        }

        // For the host: where the pointer is and whether the button is held.
        public static void SetMouse(Vector2 position, bool down)
        {
            mouse = position;
            pressed = down;
        }

        // For the host: a finger held at a point, or lifted.
        public static void SetTouch(int fingerId, Vector2 position, bool down)
        {
            if (down) fingers[fingerId] = position;
            else if (fingers.Remove(fingerId)) released[fingerId] = position;
        }

        // For the host: the device's tilt, in g.
        public static void SetAcceleration(Vector3 value) => acceleration = value;

        public static Vector3 mousePosition => mouse;
        public static Vector3 acceleration { get; private set; }
        public static bool GetMouseButton(int button) => button == 0 && pressed;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;

        public static Touch[] touches => (Touch[])touchList.Clone();
        public static int touchCount => touchList.Length;
        public static Touch GetTouch(int index) => touchList[index];

        static void Frame()
        {
            down = pressed && !wasPressed;
            up = !pressed && wasPressed;
            wasPressed = pressed;

            var list = new List<Touch>();
            foreach (var f in fingers)
                list.Add(new Touch { fingerId = f.Key, position = f.Value,
                    phase = !lastFingers.TryGetValue(f.Key, out var last) ? TouchPhase.Began : last == f.Value ? TouchPhase.Stationary : TouchPhase.Moved });
            foreach (var f in lastFingers)
                if (!fingers.ContainsKey(f.Key))
                    list.Add(new Touch { fingerId = f.Key, position = released.TryGetValue(f.Key, out var p) ? p : f.Value, phase = TouchPhase.Ended });
            touchList = list.OrderBy(t => t.fingerId).ToArray();
            released.Clear();
            lastFingers.Clear();
            foreach (var f in fingers) lastFingers[f.Key] = f.Value;

            Dispatch();
        }

        // The mouse messages go to the topmost collider under the pointer.
        static void Dispatch()
        {
            var camera = Camera.main;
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
