/*
 * Tweens the orthographic size of the Camera on the same object, reading and writing it through
 * value; the camera is fetched once and cached.
 */
namespace UGUI
{
    using UGUIEvent;
    using UnityEngine;

    [AddComponentMenu("UI动画/镜头正交大小"), RequireComponent(typeof(Camera))]
    public class UITweenOrthoSize : UITweenerBase
    {
        private Camera mCam;
        public float from = 1f;
        public float to = 1f;

        public Camera cachedCamera
        {
            get
            {
                if (this.mCam == null)
                {
                    this.mCam = base.GetComponent<Camera>();
                }
                return this.mCam;
            }
        }

        public float value
        {
            get
            {
                return this.cachedCamera.orthographicSize;
            }
            set
            {
                this.cachedCamera.orthographicSize = value;
            }
        }

        public static UITweenOrthoSize Begin(GameObject go, float duration, float to)
        {
            UITweenOrthoSize size = Begin<UITweenOrthoSize>(go, duration);
            size.from = size.value;
            size.to = to;
            if (duration <= 0f)
            {
                size.Sample(1f, true);
                size.enabled = false;
            }
            return size;
        }

        protected override void OnUpdate(float factor, bool isFinished)
        {
            // This is a linear blend. For example, from 5 to 10 at factor 0.4 gives 5*0.6 + 10*0.4
            // = 7. A factor outside 0..1 would extrapolate.
            this.value = (this.from * (1f - factor)) + (this.to * factor);
        }

        /// <summary>
        /// These two overrides store the camera's present size as the end or the start of the
        /// tween.
        /// </summary>
        public override void SetEndToCurrentValue()
        {
            this.to = this.value;
        }

        public override void SetStartToCurrentValue()
        {
            this.from = this.value;
        }
    }
}
