// Stand-in for Unity's textures (Texture, Texture2D, RenderTexture): plain objects that keep their size.
// Unity holds the pixels on the graphics device; nothing is drawn here, so pixels set are not kept.
namespace UnityEngine
{
    public enum TextureFormat { RGBA32 = 4, ARGB32 = 5 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        public void SetPixels(Color[] colors) { }
        public void Apply() { }
    }

    public class RenderTexture : Texture { }
}
