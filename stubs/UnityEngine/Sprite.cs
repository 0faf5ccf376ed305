// Stand-in for UnityEngine.Sprite: a part of a texture; Unity draws it, nothing is drawn here.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite(); }
    }
}
