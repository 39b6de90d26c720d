using System.Collections.Generic;
using UnityEngine;

namespace ElneRex
{
    /// <summary>
    /// Collects the touches gathered since the last Update, per finger, so that a press and a
    /// release that fall between two frames are both seen. The engine's touches are read in order
    /// and grouped by fingerId; fingers are numbered in the order they appear. Index 0 of a
    /// finger's history is its newest touch and GetBackTouchCount gives the index of the oldest.
    /// </summary>
    public static class SubFrameInput
    {
        private static List<List<ConciseTouch>> s_Fingers = new List<List<ConciseTouch>>();
        private static List<int> s_FingerIds = new List<int>();
        private static int s_nTouchCount = 0;
        private static bool s_bCancelled = false;

        /// <summary>
        /// The number of fingers with touches this frame.
        /// </summary>
        public static int touchCount
        {
            get { return s_nTouchCount; }
        }

        /// <summary>
        /// Called once per frame before the touches are read.
        /// </summary>
        public static void Update()
        {
            for (int i = 0; i < s_Fingers.Count; i++)
            {
                s_Fingers[i].Clear();
            }
            s_nTouchCount = 0;

            int nEngineTouches = Input.touchCount;

            // Fingers that were down when the touches were cancelled are ignored until every
            // finger has been lifted.
            if (s_bCancelled)
            {
                if (nEngineTouches > 0)
                {
                    return;
                }
                s_bCancelled = false;
            }

            for (int i = 0; i < nEngineTouches; i++)
            {
                Touch touch = Input.GetTouch(i);

                int nFinger = s_FingerIds.IndexOf(touch.fingerId, 0, s_nTouchCount);
                if (nFinger < 0)
                {
                    nFinger = s_nTouchCount++;
                    if (s_Fingers.Count < s_nTouchCount)
                    {
                        s_Fingers.Add(new List<ConciseTouch>(4));
                        s_FingerIds.Add(touch.fingerId);
                    }
                    s_FingerIds[nFinger] = touch.fingerId;
                }

                // Later touches are newer, and the newest goes first.
                s_Fingers[nFinger].Insert(0, new ConciseTouch(touch));
            }
        }

        /// <summary>
        /// The index of the finger's oldest touch this frame; 0 when it has only one.
        /// </summary>
        public static int GetBackTouchCount(int nFinger)
        {
            return s_Fingers[nFinger].Count - 1;
        }

        /// <summary>
        /// nBack counts back in time from the newest touch, 0.
        /// </summary>
        public static ConciseTouch GetTouch(int nFinger, int nBack)
        {
            return s_Fingers[nFinger][nBack];
        }

        /// <summary>
        /// Drops the touches held now; the fingers still down are ignored until they are all
        /// lifted.
        /// </summary>
        public static void CancelAllTouches()
        {
            for (int i = 0; i < s_Fingers.Count; i++)
            {
                s_Fingers[i].Clear();
            }
            s_nTouchCount = 0;
            s_bCancelled = true;
        }
    }
}
