using UnityEngine;

namespace UGUI
{
    /// <summary>
    /// Points of a rect as fractions of its size from the bottom-left corner.
    /// </summary>
    public static class RTInterPos
    {
        /// <summary>
        /// Each coordinate is 0, 0.5 or 1: CenterTop (0.5, 1) is the middle of the top edge. The
        /// fields are readonly, so callers cannot reassign them.
        /// </summary>
        public static readonly Vector2 LeftTop = new Vector2(0f, 1f);
        public static readonly Vector2 LeftMiddle = new Vector2(0f, 0.5f);
        public static readonly Vector2 LeftBottom = new Vector2(0f, 0f);
        public static readonly Vector2 CenterTop = new Vector2(0.5f, 1f);
        public static readonly Vector2 CenterMiddle = new Vector2(0.5f, 0.5f);
        public static readonly Vector2 CenterBottom = new Vector2(0.5f, 0f);
        public static readonly Vector2 RightTop = new Vector2(1f, 1f);
        public static readonly Vector2 RightMiddle = new Vector2(1f, 0.5f);
        public static readonly Vector2 RightBottom = new Vector2(1f, 0f);
    }
}
