/*
 * Tweens a RectTransform's sizeDelta linearly between two sizes. sizeDelta equals width and height
 * only when the anchors meet at one point; with stretched anchors it is the extra size beyond the
 * anchor span.
 */
namespace UGUI
{
    using UGUIEvent;
    using UnityEngine;

    [AddComponentMenu("UI动画/宽高拉伸"), RequireComponent(typeof(RectTransform))]
    public class UITweenWidthHeight : UITweenerBase
    {
        public Vector2 from = Vector2.zero;
        private RectTransform mRectTransform;
        public Vector2 to = Vector2.zero;

        public static UITweenWidthHeight Begin(UITweenWidthHeight widget, float duration, Vector2 size)
        {
            UITweenWidthHeight height = Begin<UITweenWidthHeight>(widget.gameObject, duration);
            // The start comes from the passed component, and the tween that is driven is the one
            // Begin returns for that component's GameObject.
            height.from = widget.value;
            height.to = size;
            if (duration <= 0f)
            {
                height.Sample(1f, true);
                height.enabled = false;
            }
            return height;
        }

        protected override void OnUpdate(float factor, bool isFinished)
        {
            // For example, from (100,50) to (200,50) at factor 0.5 gives (150,50).
            this.value = (this.from * (1f - factor)) + (this.to * factor);
        }

        public RectTransform cachedRect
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

        public Vector2 value
        {
            get
            {
                return this.cachedRect.sizeDelta;
            }
            set
            {
                this.cachedRect.sizeDelta = value;
            }
        }
    }
}
