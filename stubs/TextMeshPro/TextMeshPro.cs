// Stand-in for TextMesh Pro: the text components hold their text and settings; nothing is drawn.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        public string text { get; set; }
    }

    public class TextMeshPro : TMP_Text
    {
        public Color FaceColor { get; set; }
        public float fontSize { get; set; }
        public float characterSpacing { get; set; }

        public void SetText(string text, float arg0) { this.text = text; }
    }

    /// <summary>A font asset: a blank placeholder.</summary>
    public class TextMeshProFont : ScriptableObject { }
}
