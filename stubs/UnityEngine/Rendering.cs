// Stands in for the Unity engine: renderers, materials, shaders, textures, fonts and animators, kept as plain values (there is no renderer).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        private Color[] pixels;

        public Texture2D()
        {
        }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color)
        {
            pixels[y * width + x] = color;
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;
        public int renderQueue = 2000;
    }

    public class Renderer : Component
    {
        public bool receiveShadows = true;
        private Material mMaterial;

        public Material material
        {
            get { return mMaterial ?? (mMaterial = new Material { name = "Default-Material" }); }
            set { mMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
        public bool useLightProbes = true;
        public bool castShadows = true;
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }

    public enum FontStyle
    {
        Normal,
        Bold,
        Italic,
        BoldAndItalic
    }

    public class Font : Object
    {
    }

    public class RuntimeAnimatorController : Object
    {
    }

    // Keeps the parameters the game sets; there are no clips to play.
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        private Dictionary<string, int> ints = new Dictionary<string, int>();

        public void SetInteger(string name, int value)
        {
            ints[name] = value;
        }
    }
}
