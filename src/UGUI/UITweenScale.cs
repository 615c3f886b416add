/*
 * Tweens the localScale of the object's own Transform. There is no RectTransform requirement, so
 * it works on any GameObject. Each update blends from and to linearly, and value keeps the axes
 * marked in ignore at their present scale.
 */
namespace UGUI
{
    using System;
    using UGUIEvent;
    using UnityEngine;

    [AddComponentMenu("UI动画/缩放动画")]
    public class UITweenScale : UITweenerBase
    {
        /// <summary>
        /// Both ends default to unit scale.
        /// </summary>
        public Vector3 from = Vector3.one;
        public EIgnore ignore;
        private Transform mRect;
        public Vector3 to = Vector3.one;

        public static UITweenScale Begin(GameObject go, float duration, Vector3 scale)
        {
            UITweenScale tween = Begin<UITweenScale>(go, duration);
            tween.from = tween.value;
            tween.to = scale;
            if (duration <= 0f)
            {
                tween.Sample(1f, true);
                tween.enabled = false;
            }
            return tween;
        }

        public static UITweenScale Begin(GameObject go, float duration, Vector3 fromScale, Vector3 toScale, AnimationCurve AnimationKey = null)
        {
            if (AnimationKey == null)
            {
                // The default curve is the linear ramp from (0,0) to (1,1) with slope 1 at both
                // keys.
                AnimationKey = new AnimationCurve(new Keyframe[] { new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f) });
            }
            UITweenScale scale = Begin<UITweenScale>(go, duration, AnimationKey);
            scale.from = fromScale;
            scale.to = toScale;
            if (duration <= 0f)
            {
                scale.Sample(1f, true);
                scale.enabled = false;
            }
            return scale;
        }

        protected override void OnUpdate(float factor, bool isFinished)
        {
            // For example, at factor 0.25, from (1,1,1) to (2,2,2) gives (1.25,1.25,1.25).
            this.value = (this.from * (1f - factor)) + (this.to * factor);
        }

        public Transform cachedTransform
        {
            get
            {
                if (this.mRect == null)
                {
                    // This uses the plain Transform, so mRect can hold any Transform, not only a
                    // RectTransform.
                    this.mRect = base.transform;
                }
                return this.mRect;
            }
        }

        public Vector3 value
        {
            get
            {
                return this.cachedTransform.localScale;
            }
            set
            {
                // There is no None check first; with ignore set to None no bit matches, so the
                // full value is written.
                Vector3 localScale = this.cachedTransform.localScale;
                if ((this.ignore & EIgnore.X) != EIgnore.None)
                {
                    // With ignore Y, a tween from (1,1,1) to (2,0,1) scales x up while y stays at
                    // its current value.
                    value.x = localScale.x;
                }
                if ((this.ignore & EIgnore.Y) != EIgnore.None)
                {
                    value.y = localScale.y;
                }
                if ((this.ignore & EIgnore.Z) != EIgnore.None)
                {
                    value.z = localScale.z;
                }
                this.cachedTransform.localScale = value;
            }
        }

        [Flags]
        public enum EIgnore
        {
            None = 0,
            X = 1,
            Y = 2,
            Z = 4
        }
    }
}
