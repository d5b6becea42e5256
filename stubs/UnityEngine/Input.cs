// Stand-in for Unity's Input (touches, mouse buttons and position, key presses), Touch, TouchPhase and KeyCode. The host sets what the fingers, mouse and keys do; the player loop ages it per frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>
    /// Host API: SetTouch/ClearTouches, mousePosition, SetMouseButton, SetKeyDown. A touch set before a
    /// frame is seen by that frame; at the frame's end an Ended or Canceled touch is removed and a Began
    /// or Moved one becomes Stationary (no delta), unless it was set again during the frame. The first
    /// touch also moves mousePosition, as Unity does on a touch screen. Mouse button and key changes
    /// show in the next frame: GetMouseButtonDown/Up and GetKeyDown for that frame only.
    /// </summary>
    public static class Input
    {
        private class Finger
        {
            public Touch touch;
            public bool setThisFrame;
        }

        private static List<Finger> s_Fingers = new List<Finger>();
        private static bool s_MultiTouchEnabled = true;
        private static Vector3 s_MousePosition = Vector3.zero;
        private static bool[] s_MouseHeld = new bool[3];
        private static bool[] s_MouseDownPending = new bool[3];
        private static bool[] s_MouseUpPending = new bool[3];
        private static bool[] s_MouseDown = new bool[3];
        private static bool[] s_MouseUp = new bool[3];
        private static HashSet<KeyCode> s_KeysPending = new HashSet<KeyCode>();
        private static HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();

        // With multi-touch off only the first finger is reported.
        public static bool multiTouchEnabled
        {
            get { return s_MultiTouchEnabled; }
            set { s_MultiTouchEnabled = value; }
        }

        public static int touchCount
        {
            get { return s_MultiTouchEnabled ? s_Fingers.Count : System.Math.Min(1, s_Fingers.Count); }
        }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= touchCount)
                throw new System.ArgumentException("Index out of bounds.");
            return s_Fingers[index].touch;
        }

        public static Vector3 mousePosition
        {
            get { return s_MousePosition; }
            set { s_MousePosition = value; }
        }

        public static bool GetMouseButtonDown(int button)
        {
            return s_MouseDown[button];
        }

        public static bool GetMouseButtonUp(int button)
        {
            return s_MouseUp[button];
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_KeysDown.Contains(key);
        }

        /// <summary>
        /// Host: adds the finger or updates it. deltaPosition is the move since its last set (zero for a
        /// new finger).
        /// </summary>
        public static void SetTouch(int fingerId, Vector2 position, TouchPhase phase)
        {
            Finger finger = null;
            foreach (Finger f in s_Fingers)
            {
                if (f.touch.fingerId == fingerId)
                    finger = f;
            }
            Touch touch = new Touch();
            touch.fingerId = fingerId;
            touch.position = position;
            touch.phase = phase;
            if (finger == null)
            {
                finger = new Finger();
                touch.deltaPosition = new Vector2(0f, 0f);
                s_Fingers.Add(finger);
            }
            else
            {
                Vector2 old = finger.touch.position;
                touch.deltaPosition = new Vector2(position.x - old.x, position.y - old.y);
            }
            finger.touch = touch;
            finger.setThisFrame = true;
            if (s_Fingers[0] == finger)
                s_MousePosition = new Vector3(position.x, position.y, 0f);
        }

        public static void ClearTouches()
        {
            s_Fingers.Clear();
        }

        /// <summary>
        /// Host: presses (true) or releases (false) mouse button 0, 1 or 2.
        /// </summary>
        public static void SetMouseButton(int button, bool down)
        {
            if (s_MouseHeld[button] == down)
                return;
            s_MouseHeld[button] = down;
            if (down)
                s_MouseDownPending[button] = true;
            else
                s_MouseUpPending[button] = true;
        }

        /// <summary>
        /// Host: GetKeyDown(key) is true during the next frame only.
        /// </summary>
        public static void SetKeyDown(KeyCode key)
        {
            s_KeysPending.Add(key);
        }

        // Player.Step, after Time advances.
        internal static void BeginFrame()
        {
            foreach (Finger f in s_Fingers)
                f.setThisFrame = false;
            for (int i = 0; i < 3; i++)
            {
                s_MouseDown[i] = s_MouseDownPending[i];
                s_MouseUp[i] = s_MouseUpPending[i];
                s_MouseDownPending[i] = false;
                s_MouseUpPending[i] = false;
            }
            HashSet<KeyCode> keys = s_KeysDown;
            s_KeysDown = s_KeysPending;
            s_KeysPending = keys;
            s_KeysPending.Clear();
        }

        // Player.Step, last.
        internal static void EndFrame()
        {
            for (int i = s_Fingers.Count - 1; i >= 0; i--)
            {
                Finger f = s_Fingers[i];
                if (f.setThisFrame)
                    continue;
                TouchPhase phase = f.touch.phase;
                if (phase == TouchPhase.Ended || phase == TouchPhase.Canceled)
                {
                    s_Fingers.RemoveAt(i);
                }
                else if (phase == TouchPhase.Began || phase == TouchPhase.Moved)
                {
                    Touch t = f.touch;
                    t.phase = TouchPhase.Stationary;
                    t.deltaPosition = new Vector2(0f, 0f);
                    f.touch = t;
                }
            }
            for (int i = 0; i < 3; i++)
            {
                s_MouseDown[i] = false;
                s_MouseUp[i] = false;
            }
            s_KeysDown.Clear();
        }

        internal static void ResetState()
        {
            s_Fingers.Clear();
            s_MultiTouchEnabled = true;
            s_MousePosition = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                s_MouseHeld[i] = false;
                s_MouseDownPending[i] = false;
                s_MouseUpPending[i] = false;
                s_MouseDown[i] = false;
                s_MouseUp[i] = false;
            }
            s_KeysPending.Clear();
            s_KeysDown.Clear();
        }
    }
}
