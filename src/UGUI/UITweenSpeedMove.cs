/*
 * Moves a RectTransform's anchoredPosition3D at a set speed. The duration is the distance divided
 * by speedVal, so longer moves take longer. Update passes the frame's time and a delta scaled by
 * rate to the base's Atom_Update.
 */
namespace UGUI
{
    using UGUIEvent;
    using UnityEngine;

    [AddComponentMenu("UI动画/匀速位置变化"), RequireComponent(typeof(RectTransform))]
    public class UITweenSpeedMove : UITweenerBase
    {
        public Vector3 from;
        private RectTransform mRectTransform;
        /// <summary>
        /// Multiplies each frame's delta before it is passed to Atom_Update; a rate of 2 doubles
        /// that delta.
        /// </summary>
        public float rate = 1f;
        public float speedVal;
        public Vector3 to;

        private void Awake()
        {
            this.mRectTransform = base.GetComponent<RectTransform>();
            // Uses the from, to and speedVal set in the Inspector. For example, points 300 units
            // apart at speed 150 give a duration of 2.
            base.duration = Vector3.Distance(this.to, this.from) / this.speedVal;
        }

        public static UITweenSpeedMove Begin(GameObject go, Vector3 pos, float speedVal)
        {
            float duration = 0f;
            // The tween is created with zero duration first because the distance needs the
            // component's current position.
            UITweenSpeedMove move = Begin<UITweenSpeedMove>(go, duration);
            duration = Vector3.Distance(pos, move.value) / speedVal;
            move.duration = duration;
            move.from = move.value;
            move.to = pos;
            // With a positive speedVal this branch is also taken when pos equals the current
            // position, since the distance, and so the duration, is 0.
            if (duration <= 0f)
            {
                move.Sample(1f, true);
                move.enabled = false;
            }
            return move;
        }

        protected override void OnUpdate(float factor, bool isFinished)
        {
            this.value = (this.from * (1f - factor)) + (this.to * factor);
        }

        protected override void Update()
        {
            // ignoreTimeScale chooses between TimeManager's unscaled and scaled time.
            float delta = !base.ignoreTimeScale ? TimeManager.deltaTime : TimeManager.unscaledDeltaTime;
            float time = !base.ignoreTimeScale ? TimeManager.time : TimeManager.unscaledTime;
            this.Atom_Update(time, delta * this.rate);
        }

        public RectTransform cachedTransform
        {
            get
            {
                if (this.mRectTransform == null)
                {
                    this.mRectTransform = base.GetComponent<RectTransform>();
                }
                return this.mRectTransform;
            }
        }

        public Vector3 value
        {
            get
            {
                return this.cachedTransform.anchoredPosition3D;
            }
            set
            {
                this.cachedTransform.anchoredPosition3D = value;
            }
        }
    }
}
