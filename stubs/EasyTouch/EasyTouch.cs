// Stand-in for the EasyTouch plug-in (namespace HedgehogTeam.EasyTouch): EasyTouch and its
// SwipeDirection. Each frame (on Player.EarlyUpdate, right after Input.BeginFrame) it turns the
// touches of UnityEngine.Input into Gestures and raises On_TouchStart (Began), On_TouchDown (Moved,
// Stationary) and On_TouchUp (Ended, Canceled). No EasyTouch object is needed in the scene: the game
// only uses the static members.
using System.Collections.Generic;
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public static class EasyTouch
    {
        /// <summary>
        /// Direction of a finger's latest movement, in eight 45° sectors. None until the finger
        /// moves; Other is never produced since every angle falls in a sector.
        /// </summary>
        public enum SwipeDirection
        {
            None,
            Left,
            Right,
            Up,
            Down,
            UpLeft,
            UpRight,
            DownLeft,
            DownRight,
            Other
        }

        public delegate void TouchHandler(Gesture gesture);

        // What EasyTouch remembers of a finger between frames.
        private class Finger
        {
            public GameObject pickedObject;
            public SwipeDirection swipe;
        }

        private static TouchHandler s_TouchStart;
        private static TouchHandler s_TouchDown;
        private static TouchHandler s_TouchUp;
        private static bool s_Enabled = true;
        private static readonly List<Camera> s_Cameras = new List<Camera>();
        private static readonly Dictionary<int, Finger> s_Fingers = new Dictionary<int, Finger>();

        public static event TouchHandler On_TouchStart
        {
            add { Hook(); s_TouchStart += value; }
            remove { s_TouchStart -= value; }
        }

        public static event TouchHandler On_TouchDown
        {
            add { Hook(); s_TouchDown += value; }
            remove { s_TouchDown -= value; }
        }

        public static event TouchHandler On_TouchUp
        {
            add { Hook(); s_TouchUp += value; }
            remove { s_TouchUp -= value; }
        }

        /// <summary>
        /// While disabled no gesture is raised and fingers are forgotten.
        /// </summary>
        public static void SetEnabled(bool enable)
        {
            s_Enabled = enable;
        }

        public static bool GetEnabled()
        {
            return s_Enabled;
        }

        /// <summary>
        /// Adds a camera to pick through. With no live added camera, Camera.main is used.
        /// </summary>
        public static void AddCamera(Camera cam, bool guiCam = false)
        {
            if (!s_Cameras.Contains(cam))
                s_Cameras.Add(cam);
        }

        // Once per subscription; removing first keeps a single registration.
        private static void Hook()
        {
            Player.EarlyUpdate -= Process;
            Player.EarlyUpdate += Process;
        }

        private static void Process()
        {
            if (!s_Enabled)
            {
                s_Fingers.Clear();
                return;
            }
            int count = Input.touchCount;
            for (int i = 0; i < count; i++)
            {
                Touch touch = Input.GetTouch(i);
                Finger finger;
                if (touch.phase == TouchPhase.Began || !s_Fingers.TryGetValue(touch.fingerId, out finger))
                {
                    // The object under the finger when it lands stays the gesture's pickedObject.
                    finger = new Finger();
                    finger.pickedObject = Pick(touch.position);
                    finger.swipe = SwipeDirection.None;
                    s_Fingers[touch.fingerId] = finger;
                }
                Vector2 delta = touch.deltaPosition;
                if (delta.x != 0f || delta.y != 0f)
                    finger.swipe = Direction(delta);

                Gesture gesture = new Gesture();
                gesture.fingerIndex = touch.fingerId;
                gesture.touchCount = count;
                gesture.position = touch.position;
                gesture.deltaPosition = delta;
                gesture.deltaTime = Time.deltaTime;
                gesture.pickedObject = finger.pickedObject;
                gesture.swipe = finger.swipe;

                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        if (s_TouchStart != null) s_TouchStart(gesture);
                        break;
                    case TouchPhase.Moved:
                    case TouchPhase.Stationary:
                        if (s_TouchDown != null) s_TouchDown(gesture);
                        break;
                    default:
                        s_Fingers.Remove(touch.fingerId);
                        if (s_TouchUp != null) s_TouchUp(gesture);
                        break;
                }
            }
        }

        /// <summary>
        /// First collider hit by a ray through the screen point from the added cameras (in the
        /// order added), or from Camera.main when none of them is alive.
        /// </summary>
        internal static GameObject Pick(Vector2 screenPosition)
        {
            List<Camera> cameras = new List<Camera>();
            foreach (Camera cam in s_Cameras)
            {
                if (cam != null)
                    cameras.Add(cam);
            }
            if (cameras.Count == 0 && Camera.main != null)
                cameras.Add(Camera.main);
            foreach (Camera cam in cameras)
            {
                RaycastHit hit;
                if (Physics.Raycast(cam.ScreenPointToRay(screenPosition), out hit))
                    return hit.collider.gameObject;
            }
            return null;
        }

        private static SwipeDirection Direction(Vector2 delta)
        {
            double angle = System.Math.Atan2(delta.y, delta.x) * 180.0 / System.Math.PI;
            int sector = (int)System.Math.Floor((angle + 360.0 + 22.5) / 45.0) % 8;
            switch (sector)
            {
                case 0: return SwipeDirection.Right;
                case 1: return SwipeDirection.UpRight;
                case 2: return SwipeDirection.Up;
                case 3: return SwipeDirection.UpLeft;
                case 4: return SwipeDirection.Left;
                case 5: return SwipeDirection.DownLeft;
                case 6: return SwipeDirection.Down;
                default: return SwipeDirection.DownRight;
            }
        }

        /// <summary>
        /// Player.Reset: subscribers, cameras and fingers are dropped, touch is enabled again.
        /// </summary>
        internal static void ResetState()
        {
            s_TouchStart = null;
            s_TouchDown = null;
            s_TouchUp = null;
            s_Enabled = true;
            s_Cameras.Clear();
            s_Fingers.Clear();
        }
    }
}
