// Stands in for the Unity engine's own UI (UnityEngine.UI): the components the game's UGUI tools touch, kept as plain values.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        private float mFill = 1f;

        public float fillAmount
        {
            get { return mFill; }
            set { mFill = Mathf.Clamp01(value); }
        }
    }

    public class Slider : MonoBehaviour
    {
        private float mValue;

        // The range is the default 0..1.
        public float value
        {
            get { return mValue; }
            set { mValue = Mathf.Clamp01(value); }
        }
    }

    public class Shadow : MonoBehaviour
    {
        public Vector2 effectDistance = new Vector2(1f, -1f);
    }

    public class Outline : Shadow
    {
    }

    public class CanvasScaler : MonoBehaviour
    {
    }

    public class GraphicRaycaster : MonoBehaviour
    {
    }
}
