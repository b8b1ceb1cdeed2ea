// Stand-in for TextMesh Pro (TMPro): text components that keep text, colour and the other properties
// the scripts set; nothing is rendered.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public enum TextAlignmentOptions { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
    public enum FontStyles { Normal = 0, Bold = 1, Italic = 2, Underline = 4 }

    public class TMP_Text : MaskableGraphic
    {
        string value = "";
        public virtual string text { get => value; set => this.value = value ?? ""; }
        public void SetText(string text) => this.text = text;
        public float fontSize { get; set; } = 36f;
        public float alpha { get => color.a; set => color = new Color(color.r, color.g, color.b, value); }
        public FontStyles fontStyle { get; set; }
        public TextAlignmentOptions alignment { get; set; }
        public int maxVisibleCharacters { get; set; } = 99999;
        public bool enableAutoSizing { get; set; }
        public bool richText { get; set; } = true;
        public void ForceMeshUpdate() { }
    }
    public class TextMeshProUGUI : TMP_Text { }
    public class TextMeshPro : TMP_Text { }
}
