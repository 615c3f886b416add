/*
 * Keeps one shake at a time. Play records its settings and start time, replacing any shake in
 * progress, and CameraFollow adds Offset each frame.
 */
using UnityEngine;

namespace BrateLix.Scene.CameraControll
{
    public class CameraShakeManager
    {
        private static readonly CameraShakeManager _instance = new CameraShakeManager();
        private int _count;
        private int _mode;
        private float _amplitude;
        private float _time;
        private float _startTime;

        public static CameraShakeManager Instance
        {
            get
            {
                return _instance;
            }
        }

        // count swings over time seconds; mode 1 lets the amplitude fall to 0, mode 2 keeps it.
        public void Play(int count, int mode, float amplitude, float time, int skillId)
        {
            _count = count;
            _mode = mode;
            _amplitude = amplitude;
            _time = time;
            _startTime = Time.time;
        }

        // The camera's offset now, added by CameraFollow.
        public Vector3 Offset
        {
            get
            {
                // t is the fraction of the shake that has passed. With count 3, time 0.5,
                // amplitude 0.2 and mode 1, at 0.125 s t is 0.25, the amplitude is 0.15 and
                // sin(1.5π) is -1, so the offset is 0.15 down. Before any Play, _time is 0 and the
                // offset is zero.
                float t = (Time.time - _startTime) / _time;
                if (_time <= 0 || t >= 1)
                {
                    return Vector3.zero;
                }
                float amplitude = _mode == 1 ? _amplitude * (1 - t) : _amplitude;
                return Vector3.up * amplitude * Mathf.Sin(t * _count * 2 * Mathf.PI);
            }
        }
    }
}
