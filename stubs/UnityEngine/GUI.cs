// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUIStyle, GUIUtility): the player draws nothing,
// so no button is ever pressed; colours and the GUI matrix hold the values set on them.
namespace UnityEngine
{
    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }

    public class GUIStyle
    {
        public int fontSize { get; set; }
        public bool wordWrap { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static Color contentColor { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, Vector3.one);

        public static bool Button(Rect position, string text, GUIStyle style) { return false; }
        public static void Box(Rect position, string text) { }
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        /// <summary>
        /// The position comes back unchanged because nothing scrolls; Unity returns the position
        /// after the user's dragging or wheel.
        /// </summary>
        public static Vector2 BeginScrollView(Vector2 scrollPosition) { return scrollPosition; }
        public static void EndScrollView() { }
        public static void BeginVertical() { }
        public static void EndVertical() { }
        public static void Label(string text, GUIStyle style) { }
        public static bool Button(string text) { return false; }
    }

    public static class GUIUtility
    {
        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
        {
            Around(pivotPoint, Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(scale.x, scale.y, 1)));
        }
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
        {
            Around(pivotPoint, Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0, 0, angle), Vector3.one));
        }
        static void Around(Vector2 pivot, Matrix4x4 m)
        {
            GUI.matrix = Matrix4x4.TRS(pivot, Quaternion.identity, Vector3.one) * m * Matrix4x4.TRS(-pivot, Quaternion.identity, Vector3.one) * GUI.matrix;
        }
    }
}
