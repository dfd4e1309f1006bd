/*
 * Turns mouse and touch input into the screen positions where throws happen each frame.
 * UpdateThrowPoints clears ThrowPoints, reads the current hold level's throw rate, and feeds the
 * mouse button and every touch into a per-input record keyed by id. A new press adds a point at
 * once, and a held press adds another each time the interval has passed. Callers read ThrowPoints
 * after calling UpdateThrowPoints in the same frame, since the next call empties it.
 */
using System.Collections.Generic;
using UnityEngine;

public class HoldThrowPointsTracker
{
    /// <summary>
    /// The mouse and touches use separate id ranges so no finger shares the mouse's key; finger 0
    /// becomes 2000 and finger 1 becomes 2001.
    /// </summary>
    private const int MouseInputId = 1000;  //Mouse cursor and other mouse axis
    private const int MinTouchInputId = 2000;  //Minimum finger id is 0

    private struct InputPoint
    {
        public float lastTimeThrow;
        public bool updatedThisFrame;
        public InputState inputState;
    }
    private enum InputState
    {
        Begin,
        Keep,
        End
    }

    public List<Vector3> ThrowPoints { get; private set; } = new List<Vector3>();

    private Dictionary<int, InputPoint> inputPoints = new Dictionary<int, InputPoint>();
    private float throwInterval;

    public void UpdateThrowPoints()
    {
        ThrowPoints.Clear();

        {
            int holdLevel = Entry.Instance.playerDataObject.Data.HoldLevel;
            // This is recomputed on every call, so an upgrade applies at once; a rate of 4 gives
            // one throw per 0.25 seconds.
            throwInterval = 1f / Entry.Instance.gameBalance.holdLevelRateByLevel[holdLevel];
        }

        //Mouse input
        if (Input.GetMouseButton(0))
        {
            // GetMouseButton is also true in the press frame, so GetMouseButtonDown decides
            // between Begin and Keep.
            UpdateInputPoint(MouseInputId, Input.GetMouseButtonDown(0) ? InputState.Begin : InputState.Keep, Input.mousePosition);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            UpdateInputPoint(MouseInputId, InputState.End, Input.mousePosition);
        }

        //Touch input
        foreach (Touch touch in Input.touches)
        {
            UpdateTouchInputPoint(touch);
        }
    }
    private void UpdateTouchInputPoint(Touch touch)
    {
        InputState newInputState;
        switch (touch.phase)
        {
            case TouchPhase.Began:
                newInputState = InputState.Begin;
                break;
            case TouchPhase.Stationary:
            case TouchPhase.Moved:
                newInputState = InputState.Keep;
                break;
            case TouchPhase.Ended:
            case TouchPhase.Canceled:
                newInputState = InputState.End;
                break;
            default:
                return;
        }
        UpdateInputPoint(MinTouchInputId + touch.fingerId, newInputState, touch.position);
    }

    private void UpdateInputPoint(int inputId, InputState inputState, Vector3 screenPosition)
    {
        InputPoint point;
        if (!inputPoints.TryGetValue(inputId, out point))
        {
            // An id seen for the first time always throws at once, even if its input reports Keep.
            inputState = InputState.Begin;
        }
        switch (inputState)
        {
            case InputState.Begin:
                ThrowPoints.Add(screenPosition);
                point.lastTimeThrow = Time.time;

                break;
            case InputState.Keep:
                if (Time.time - point.lastTimeThrow >= throwInterval)
                {
                    ThrowPoints.Add(screenPosition);
                    point.lastTimeThrow = Time.time;
                }
                break;
            case InputState.End:
                break;
        }

       

        // InputPoint is a struct, so the changed copy must be written back; End leaves the record
        // in place with its last throw time.
        inputPoints[inputId] = point;
    }
}
