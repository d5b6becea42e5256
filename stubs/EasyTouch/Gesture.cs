// Stand-in for the EasyTouch plug-in's Gesture (namespace HedgehogTeam.EasyTouch): what one finger
// did this frame, as EasyTouch hands it to the On_Touch* subscribers.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
        /// <summary>
        /// The Touch's fingerId.
        /// </summary>
        public int fingerIndex;
        /// <summary>
        /// Input.touchCount this frame, the lifted finger included.
        /// </summary>
        public int touchCount;
        public Vector2 position;
        /// <summary>
        /// Movement since the finger's last change (Touch.deltaPosition); zero when it did not move.
        /// </summary>
        public Vector2 deltaPosition;
        /// <summary>
        /// Time.deltaTime of the frame.
        /// </summary>
        public float deltaTime;
        /// <summary>
        /// Object picked when the finger landed, kept for the whole touch.
        /// </summary>
        public GameObject pickedObject;
        /// <summary>
        /// Direction of the finger's latest movement in this touch.
        /// </summary>
        public EasyTouch.SwipeDirection swipe;

        /// <summary>
        /// Picks again at the current position.
        /// </summary>
        public GameObject GetCurrentPickedObject(bool isTwoFinger = false)
        {
            return EasyTouch.Pick(position);
        }
    }
}
