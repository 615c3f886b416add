/*
 * Tweens an Image's fillAmount, and Begin starts from the present fill. The Image is taken from
 * this object or, if there is none, from its children.
 */
namespace UGUI
{
    using System;
    using UGUIEvent;
    using UnityEngine;
    using UnityEngine.UI;

    [AddComponentMenu("UI动画/填充变化"), RequireComponent(typeof(Image))]
    public class UITweenerFill : UITweenerBase
    {
        /// <summary>
        /// Range only limits editing in the Inspector; Begin accepts any value for to, and Image
        /// clamps fillAmount to 0..1 itself.
        /// </summary>
        [Range(0f, 1f)]
        public float from;
        /// <summary>
        /// This field is protected, so a subclass can assign the Image directly.
        /// </summary>
        protected Image mImage;
        [Range(0f, 1f)]
        public float to = 1f;

        public static UITweenerFill Begin(GameObject go, float duration, float to)
        {
            UITweenerFill fill = Begin<UITweenerFill>(go, duration);
            fill.from = fill.value;
            fill.to = to;
            if (duration <= 0f)
            {
                fill.Sample(1f, true);
                fill.enabled = false;
            }
            return fill;
        }

        protected override void OnUpdate(float factor, bool isFinished)
        {
            // For example, from 0.2 to 1 at factor 0.5 gives 0.6.
            this.value = (this.from * (1f - factor)) + (this.to * factor);
        }

        public Image cachedImage
        {
            get
            {
                if (this.mImage == null)
                {
                    this.mImage = base.GetComponent<Image>();
                    if (this.mImage == null)
                    {
                        // GetComponentInChildren checks this object first and then its active
                        // children, and returns the first Image it finds.
                        this.mImage = base.GetComponentInChildren<Image>();
                    }
                }
                return this.mImage;
            }
        }

        public float value
        {
            get
            {
                return this.cachedImage.fillAmount;
            }
            set
            {
                this.cachedImage.fillAmount = value;
            }
        }
    }
}
