/*
 * Moves a RectTransform between two positions, either in anchored space (anchoredPosition3D, the
 * default) or in local space when localPositionSpace is set. Each update blends from and to
 * linearly and writes the result through value, where the ignore flags keep chosen axes at their
 * current values. The Begin overloads either take the current position as the start or accept both
 * ends and a curve.
 */
namespace UGUI
{
    using System;
    using System.Runtime.CompilerServices;
    using UGUIEvent;
    using UnityEngine;

    [AddComponentMenu("UI动画/位置变化"), RequireComponent(typeof(RectTransform))]
    public class UITweenPosition : UITweenerBase
    {
        public Vector3 from;
        /// <summary>
        /// These are bit flags. For example, X | Y (3) leaves x and y untouched, so only z moves.
        /// </summary>
        public EIgnore ignore;
        /// <summary>
        /// Chooses the space that value reads and writes in; from and to are taken to be in this
        /// same space.
        /// </summary>
        public bool localPositionSpace;
        private RectTransform mRectTransform;
        public Vector3 to;

        private void Awake()
        {
            this.mRectTransform = base.GetComponent<RectTransform>();
        }

        public static UITweenPosition Begin(GameObject go, float duration, Vector3 pos)
        {
            UITweenPosition position = Begin<UITweenPosition>(go, duration);
            position.from = position.value;
            position.to = pos;
            if (duration <= 0f)
            {
                position.Sample(1f, true);
                position.enabled = false;
            }
            return position;
        }

        public static UITweenPosition Begin(GameObject go, float duration, Vector3 pos, bool localPositionSpace)
        {
            UITweenPosition position = Begin<UITweenPosition>(go, duration);
            // This is set before from is read, so the start position comes from the chosen space.
            position.localPositionSpace = localPositionSpace;
            position.from = position.value;
            position.to = pos;
            if (duration <= 0f)
            {
                position.Sample(1f, true);
                position.enabled = false;
            }
            return position;
        }

        public static UITweenPosition Begin(GameObject go, float duration, Vector3 fromPos, Vector3 toPos, AnimationCurve AnimationKey = null)
        {
            if (AnimationKey == null)
            {
                // The default curve runs from (0,0) to (1,1) with slope 1 at both keys, which
                // makes it a straight linear ramp.
                AnimationKey = new AnimationCurve(new Keyframe[] { new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f) });
            }
            // This overload never reads the current position; the start is fromPos, wherever the
            // object is now.
            UITweenPosition position = Begin<UITweenPosition>(go, duration, AnimationKey);
            position.from = fromPos;
            position.to = toPos;
            if (duration <= 0f)
            {
                position.Sample(1f, true);
                position.enabled = false;
            }
            return position;
        }

        protected override void OnUpdate(float factor, bool isFinished)
        {
            // For example, at factor 0.5, from (0,0,0) to (100,40,0) gives (50,20,0).
            this.value = (this.from * (1f - factor)) + (this.to * factor);
        }

        /// <summary>
        /// Fetches the RectTransform again if the one cached in Awake is missing, for example when
        /// value is used before Awake has run.
        /// </summary>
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
                return (!this.localPositionSpace ? this.cachedTransform.anchoredPosition3D : this.cachedTransform.localPosition);
            }
            set
            {
                if (this.localPositionSpace)
                {
                    // Ignored axes are copied from the present position before writing. With
                    // ignore X, from x 0 to x 100 and a current x of 20, x stays at 20 for the
                    // whole tween.
                    if (this.ignore != EIgnore.None)
                    {
                        Vector3 localPosition = this.cachedTransform.localPosition;
                        if ((this.ignore & EIgnore.X) != EIgnore.None)
                        {
                            value.x = localPosition.x;
                        }
                        if ((this.ignore & EIgnore.Y) != EIgnore.None)
                        {
                            value.y = localPosition.y;
                        }
                        if ((this.ignore & EIgnore.Z) != EIgnore.None)
                        {
                            value.z = localPosition.z;
                        }
                    }
                    this.cachedTransform.localPosition = value;
                }
                else
                {
                    if (this.ignore != EIgnore.None)
                    {
                        Vector3 anchoredPosition3D = this.cachedTransform.anchoredPosition3D;
                        if ((this.ignore & EIgnore.X) != EIgnore.None)
                        {
                            value.x = anchoredPosition3D.x;
                        }
                        if ((this.ignore & EIgnore.Y) != EIgnore.None)
                        {
                            value.y = anchoredPosition3D.y;
                        }
                        if ((this.ignore & EIgnore.Z) != EIgnore.None)
                        {
                            value.z = anchoredPosition3D.z;
                        }
                    }
                    this.cachedTransform.anchoredPosition3D = value;
                }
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
