// Stands in for NGUI: widgets and panels. A label keeps its text, a sprite its sprite name, a texture its texture; nothing is drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    public Color color = Color.white;
    public int depth;
    /// <summary>
    /// Plain fields here keep any value; NGUI's width and height setters raise a value below the
    /// widget's minimum size.
    /// </summary>
    public int width = 100;
    public int height = 100;

    public override float alpha
    {
        get { return color.a; }
        set { color = new Color(color.r, color.g, color.b, value); }
    }

    public Transform cachedTransform
    {
        get { return transform; }
    }
}

public class UILabel : UIWidget
{
    public enum Effect
    {
        None,
        Shadow,
        Outline
    }

    public enum Overflow
    {
        ShrinkContent,
        ClampContent,
        ResizeFreely,
        ResizeHeight
    }

    public string text = "";
    public Object ambigiousFont;
    public int fontSize = 16;
    public FontStyle fontStyle;
    public bool applyGradient;
    public Color gradientTop = Color.white;
    public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);
    public Effect effectStyle;
    public Color effectColor = Color.black;
    public Overflow overflowMethod;
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIFont : MonoBehaviour
{
    public Font dynamicFont;
    public FontStyle dynamicFontStyle;
    public int defaultSize = 16;

    public bool isDynamic
    {
        get { return dynamicFont != null; }
    }
}

public static class UIDrawCall
{
    public enum Clipping
    {
        None = 0,
        SoftClip = 3
    }
}

public class UIPanel : UIRect
{
    private float mAlpha = 1f;
    public int depth;
    public UIDrawCall.Clipping clipping;
    public Vector4 baseClipRegion;
    public Vector2 clipSoftness = new Vector2(4f, 4f);

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }
}
