using UnityEngine;

namespace UGUIEvent
{
    /// <summary>
    /// The clock the UGUI tweens read: the engine's scaled and unscaled time.
    /// </summary>
    public static class TimeManager
    {
        public static float time
        {
            get { return Time.time; }
        }

        public static float deltaTime
        {
            get { return Time.deltaTime; }
        }

        public static float unscaledTime
        {
            get { return Time.unscaledTime; }
        }

        public static float unscaledDeltaTime
        {
            get { return Time.unscaledDeltaTime; }
        }
    }
}
