/*
 * Animates a whole number shown in a Text component. Begin reads the number currently displayed as
 * the start, and each update interpolates between from and to and writes the result back as text.
 * Both reading and writing go through value, which parses and formats the Text's string, so the
 * Text is the only place the current number is kept.
 */
namespace UGUI
{
    using System;
    using UGUIEvent;
    using UnityEngine;
    using UnityEngine.UI;

    [AddComponentMenu("UI动画/Text控件数字动画(UITweenNumberCounter)"), RequireComponent(typeof(RectTransform))]
    public class UITweenNumberCounter : UITweenerBase
    {
        public uint from;
        private Text mText;
        public bool playSound;
        public uint to;

        public Text cachedText
        {
            get
            {
                if (this.mText == null)
                {
                    this.mText = base.GetComponent<Text>();
                }
                return this.mText;
            }
        }

        /// <summary>
        /// A parse failure, such as non-numeric text, logs an error and reads as 0, so a tween
        /// started on such text counts from 0.
        /// </summary>
        public uint value
        {
            get
            {
                return this.TextToUInt();
            }
            set
            {
                this.SetUIntToText(value);
            }
        }

        public static UITweenNumberCounter Begin(GameObject go, float duration, uint to)
        {
            UITweenNumberCounter counter = Begin<UITweenNumberCounter>(go, duration);
            counter.from = counter.value;
            counter.to = to;
            if (duration <= 0f)
            {
                counter.Sample(1f, true);
                counter.enabled = false;
            }
            return counter;
        }

        internal static uint InterpolateUInt32(uint from, uint to, float progress)
        {
            if (progress == 0f)
            {
                return from;
            }
            if (progress == 1f)
            {
                return to;
            }
            try
            {
                // The work is done in double so that a to below from gives a negative step instead
                // of wrapping. Example: from 20, to 10, progress 0.25 gives -2.5, which rounds
                // half away from zero to -3, giving 17.
                double num = (double)to - (double)from;
                num *= progress;
                num += (num > 0.0) ? 0.5 : -0.5;
                num = Math.Truncate(num) + from;
                if (num >= 0.0)
                {
                    // A result above the uint range makes this throw; the catch logs the error and
                    // the method returns to.
                    return Convert.ToUInt32(num);
                }
                return 0;
            }
            catch (Exception exception)
            {
                Debug.LogError(exception.Message);
            }
            return to;
        }

        protected override void OnUpdate(float factor, bool isFinished)
        {
            this.value = InterpolateUInt32(this.from, this.to, factor);
        }

        private void SetUIntToText(uint val)
        {
            try
            {
                this.cachedText.text = Convert.ToString(val);
            }
            catch (Exception exception)
            {
                Debug.LogError(exception.Message);
                // With no Text present the assignment above throws; the error is logged, and this
                // check keeps the fallback from throwing again.
                if (this.cachedText != null)
                {
                    this.cachedText.text = string.Empty;
                }
            }
        }

        private uint TextToUInt()
        {
            try
            {
                return Convert.ToUInt32(this.cachedText.text);
            }
            catch (Exception exception)
            {
                Debug.LogError(exception.Message);
            }
            return 0;
        }
    }
}
