// Stand-in for the MobileMovieTexture plug-in (MMT.MobileMovieTexture): no video is decoded; after
// Play() the movie runs for Length seconds of game time (its Update advances it) and then raises
// onFinished.
using System;
using UnityEngine;

namespace MMT
{
    public class MobileMovieTexture : MonoBehaviour
    {
        /// <summary>
        /// Host setting: the movie's length in seconds.
        /// </summary>
        public float Length = 3f;

        /// <summary>
        /// Extra times the movie plays after the first; -1 loops forever.
        /// </summary>
        public int LoopCount { get; set; }

        public bool IsPlaying { get; private set; }

        /// <summary>
        /// Seconds into the current loop.
        /// </summary>
        public float PlayPosition { get; private set; }

        public event Action<MobileMovieTexture> onFinished;

        private int m_LoopsPlayed;

        /// <summary>
        /// Plays from the start.
        /// </summary>
        public void Play()
        {
            PlayPosition = 0f;
            m_LoopsPlayed = 0;
            IsPlaying = true;
        }

        /// <summary>
        /// Stops and rewinds without raising onFinished.
        /// </summary>
        public void Stop()
        {
            IsPlaying = false;
            PlayPosition = 0f;
        }

        void Update()
        {
            if (!IsPlaying)
                return;
            PlayPosition += Time.deltaTime;
            if (PlayPosition < Length)
                return;
            if (LoopCount < 0 || m_LoopsPlayed < LoopCount)
            {
                m_LoopsPlayed++;
                PlayPosition -= Length;
                return;
            }
            PlayPosition = Length;
            IsPlaying = false;
            if (onFinished != null)
                onFinished(this);
        }
    }
}
