/*
 * Rotates a RectTransform's localRotation by interpolating each Euler angle on its own and
 * converting the result back to a quaternion. Begin starts from the present rotation.
 */
namespace UGUI
{
    using UGUIEvent;
    using UnityEngine;

    [AddComponentMenu("UI动画/旋转动画"), RequireComponent(typeof(RectTransform))]
    public class UITweenRotation : UITweenerBase
    {
        public Vector3 from;
        private RectTransform mTrans;
        public Vector3 to;

        public static UITweenRotation Begin(GameObject go, float duration, Quaternion rot)
        {
            UITweenRotation rotation = Begin<UITweenRotation>(go, duration);
            // eulerAngles returns angles in 0..360, so a turn from -10 to 10 is stored as 350 to
            // 10.
            rotation.from = rotation.value.eulerAngles;
            rotation.to = rot.eulerAngles;
            if (duration <= 0f)
            {
                rotation.Sample(1f, true);
                rotation.enabled = false;
            }
            return rotation;
        }

        protected override void OnUpdate(float factor, bool isFinished)
        {
            // Mathf.Lerp clamps factor to 0..1 and blends each axis separately, so a tween from
            // 350 to 10 passes 180 at halfway and turns 340 degrees rather than 20.
            this.value = Quaternion.Euler(new Vector3(Mathf.Lerp(this.from.x, this.to.x, factor), Mathf.Lerp(this.from.y, this.to.y, factor), Mathf.Lerp(this.from.z, this.to.z, factor)));
        }

        public RectTransform cachedTransform
        {
            get
            {
                if (this.mTrans == null)
                {
                    this.mTrans = base.GetComponent<RectTransform>();
                }
                return this.mTrans;
            }
        }

        public Quaternion value
        {
            get
            {
                return this.cachedTransform.localRotation;
            }
            set
            {
                this.cachedTransform.localRotation = value;
            }
        }
    }
}
