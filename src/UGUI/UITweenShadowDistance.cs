/*
 * Tweens the effectDistance of a Shadow, which is the offset of the drawn shadow, blending from
 * and to linearly each update. Begin starts from the current offset.
 */
namespace UGUI
{
    using UGUIEvent;
    using UnityEngine;
    using UnityEngine.UI;

    [AddComponentMenu("UI动画/阴影距离动画(UITweenShadowDistance)"), RequireComponent(typeof(Shadow))]
    public class UITweenShadowDistance : UITweenerBase
    {
        public Vector2 from = Vector2.zero;
        /// <summary>
        /// This field is protected, so a subclass can assign it before cachedShadow looks one up.
        /// </summary>
        protected Shadow mShadow;
        /// <summary>
        /// With the zero defaults the shadow has no offset at either end.
        /// </summary>
        public Vector2 to = Vector2.zero;

        public static UITweenShadowDistance Begin(GameObject go, float duration, Vector2 to)
        {
            UITweenShadowDistance shadowDistance = Begin<UITweenShadowDistance>(go, duration);
            shadowDistance.from = shadowDistance.value;
            shadowDistance.to = to;
            if (duration <= 0f)
            {
                shadowDistance.Sample(1f, true);
                shadowDistance.enabled = false;
            }
            return shadowDistance;
        }

        protected override void OnUpdate(float factor, bool isFinished)
        {
            // For example, from (0,0) to (4,-4) at factor 0.5 gives (2,-2).
            this.value = (this.from * (1f - factor)) + (this.to * factor);
        }

        public Shadow cachedShadow
        {
            get
            {
                if (this.mShadow == null)
                {
                    // The lookup is tried again on each access for as long as it comes back null.
                    this.mShadow = Tools.GetEffectShadow(base.gameObject, false);
                }
                return this.mShadow;
            }
        }

        public Vector2 value
        {
            get
            {
                return this.cachedShadow.effectDistance;
            }
            set
            {
                this.cachedShadow.effectDistance = value;
            }
        }
    }
}
