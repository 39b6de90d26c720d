using UnityEngine;

namespace ElneRex
{
    /// <summary>
    /// The part of an engine Touch that the input code reads: where the finger is and what it is
    /// doing. A value copy, so a stored history does not change when the engine moves on.
    /// </summary>
    public struct ConciseTouch
    {
        public Vector2 position;
        public TouchPhase phase;

        public ConciseTouch(Touch touch)
        {
            position = touch.position;
            phase = touch.phase;
        }
    }
}
