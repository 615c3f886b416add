/*
 * Tweens a Slider's value between from and to, and Begin starts from the slider's present value.
 * The Slider comes from this object or from its children.
 */
namespace UGUI
{
    using UGUIEvent;
    using UnityEngine;
    using UnityEngine.UI;

    [AddComponentMenu("UI动画/滑块填充动画"), RequireComponent(typeof(Slider))]
    public class UITweenerSlider : UITweenerBase
    {
        public float from;
        protected Slider mSlider;
        /// <summary>
        /// The defaults of 0 and 1 match a Slider's default range.
        /// </summary>
        public float to = 1f;

        public static UITweenerSlider Begin(GameObject go, float duration, float to)
        {
            UITweenerSlider slider = Begin<UITweenerSlider>(go, duration);
            slider.from = slider.value;
            slider.to = to;
            if (duration <= 0f)
            {
                slider.Sample(1f, true);
                slider.enabled = false;
            }
            return slider;
        }

        protected override void OnUpdate(float factor, bool isFinished)
        {
            this.value = (this.from * (1f - factor)) + (this.to * factor);
        }

        public Slider cachedSlider
        {
            get
            {
                if (this.mSlider == null)
                {
                    this.mSlider = base.GetComponent<Slider>();
                    if (this.mSlider == null)
                    {
                        // Falls back to the first Slider among active children when this object
                        // has none.
                        this.mSlider = base.GetComponentInChildren<Slider>();
                    }
                }
                return this.mSlider;
            }
        }

        public float value
        {
            get
            {
                return this.cachedSlider.value;
            }
            set
            {
                // Slider clamps the value to its minValue..maxValue range and rounds it when
                // wholeNumbers is on. Setting value also raises onValueChanged on every tween
                // frame.
                this.cachedSlider.value = value;
            }
        }
    }
}
