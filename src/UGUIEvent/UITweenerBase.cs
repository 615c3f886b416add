using UnityEngine;

namespace UGUIEvent
{
    /// <summary>
    /// Base of the UGUI tweens: the factor runs from 0 to 1 over duration and each step is handed to
    /// OnUpdate through the curve. The rate is read from duration at every step, so duration may be
    /// set after Begin.
    /// </summary>
    public abstract class UITweenerBase : MonoBehaviour
    {
        public float duration = 1f;
        public bool ignoreTimeScale = true;
        public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
        private float mFactor;

        public static T Begin<T>(GameObject go, float duration, AnimationCurve curve = null) where T : UITweenerBase
        {
            T comp = go.GetComponent<T>();
            if (comp == null)
            {
                comp = (T)go.AddComponent(typeof(T));
            }
            comp.mFactor = 0f;
            comp.duration = duration;
            if (curve != null)
            {
                comp.animationCurve = curve;
            }
            comp.enabled = true;
            return comp;
        }

        public void Sample(float factor, bool isFinished)
        {
            OnUpdate(animationCurve.Evaluate(Mathf.Clamp01(factor)), isFinished);
        }

        protected abstract void OnUpdate(float factor, bool isFinished);

        public virtual void SetStartToCurrentValue()
        {
        }

        public virtual void SetEndToCurrentValue()
        {
        }

        protected virtual void Update()
        {
            Atom_Update(ignoreTimeScale ? TimeManager.unscaledTime : TimeManager.time, ignoreTimeScale ? TimeManager.unscaledDeltaTime : TimeManager.deltaTime);
        }

        // One step of delta seconds; the tween ends when the factor reaches 1.
        protected void Atom_Update(float time, float delta)
        {
            mFactor += (duration > 0f ? 1f / duration : 1000f) * delta;
            if (mFactor >= 1f)
            {
                mFactor = 1f;
                Sample(1f, true);
                enabled = false;
            }
            else
            {
                Sample(mFactor, false);
            }
        }
    }
}
